// Plain in-memory stand-in for the spreadsheet engine's document model: sheets, cells with their
// styles, the selection, sheet protection and conditional formatting rules. It holds only what
// the commands call.
using System.Collections.Generic;

namespace DevExpress.XtraSpreadsheet.Model {
	#region DocumentModel
	public class DocumentModel {
		readonly List<Worksheet> sheets = new List<Worksheet>();
		readonly CellStyleBase normalStyle = new CellStyleBase("Normal");
		int updateLevel;
		public Worksheet ActiveSheet { get; set; }
		/// <summary>
		/// The style a new cell has.
		/// </summary>
		public CellStyleBase NormalStyle { get { return normalStyle; } }
		public Worksheet AddSheet() {
			Worksheet sheet = new Worksheet(this);
			sheets.Add(sheet);
			if(ActiveSheet == null)
				ActiveSheet = sheet;
			return sheet;
		}
		public void BeginUpdateFromUI() {
			updateLevel++;
		}
		/// <summary>
		/// When the outermost update ends, the rules marked deleted leave their sheets.
		/// </summary>
		public void EndUpdateFromUI() {
			updateLevel--;
			if(updateLevel == 0)
				foreach(Worksheet sheet in sheets)
					sheet.ConditionalFormattings.RemoveDeleted();
		}
	}
	#endregion
	#region Worksheet
	public class Worksheet {
		readonly DocumentModel workbook;
		readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
		readonly SheetViewSelection selection;
		readonly WorksheetProtectionOptions protection = new WorksheetProtectionOptions();
		readonly ConditionalFormattingCollection conditionalFormattings = new ConditionalFormattingCollection();
		public Worksheet(DocumentModel workbook) {
			this.workbook = workbook;
			selection = new SheetViewSelection(this);
		}
		public SheetViewSelection Selection { get { return selection; } }
		public bool IsProtected { get; set; }
		public WorksheetProtectionOptions Protection { get { return protection; } }
		public ConditionalFormattingCollection ConditionalFormattings { get { return conditionalFormattings; } }
		public ICell GetCell(int columnIndex, int rowIndex) {
			long key = ((long)rowIndex << 32) | (uint)columnIndex;
			Cell cell;
			if(!cells.TryGetValue(key, out cell)) {
				cell = new Cell(workbook.NormalStyle);
				cells.Add(key, cell);
			}
			return cell;
		}
	}
	#endregion
	#region WorksheetProtectionOptions
	public class WorksheetProtectionOptions {
		public WorksheetProtectionOptions() {
			FormatCellsLocked = true;
		}
		/// <summary>
		/// While the sheet is protected, cells can't be formatted.
		/// </summary>
		public bool FormatCellsLocked { get; set; }
	}
	#endregion
	#region SheetViewSelection
	public class SheetViewSelection {
		readonly Worksheet sheet;
		public SheetViewSelection(Worksheet sheet) {
			this.sheet = sheet;
			ActiveRange = new CellRange(0, 0, 0, 0);
		}
		public CellRange ActiveRange { get; private set; }
		public bool IsDrawingSelected { get; set; }
		/// <summary>
		/// The top left cell of the selected range.
		/// </summary>
		public ICell ActiveCell { get { return sheet.GetCell(ActiveRange.Left, ActiveRange.Top); } }
		public void SetSelection(CellRange range) {
			ActiveRange = range;
			IsDrawingSelected = false;
		}
		public CellRangeBase AsRange() {
			return ActiveRange;
		}
	}
	#endregion
}
