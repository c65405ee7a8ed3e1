/*
 * Applies a cell style to the selected cells through the generic
 * SpreadsheetChangeSelectedCellsFormattingCommand base, typed on CellStyleBase. The class supplies
 * two pieces: how to read the current style from a cell, and which modifier writes the new style.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region FormatCellStyleCommand
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FormatCellStyleCommand : SpreadsheetChangeSelectedCellsFormattingCommand<DevExpress.XtraSpreadsheet.Model.CellStyleBase> {
		public FormatCellStyleCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatCellStyle; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_FormatCellStyle; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_FormatCellStyleDescription; } }
		#endregion
		/// <summary>
		/// Takes the active cell's current value for this command directly from its Style property.
		/// </summary>
		protected internal override DevExpress.XtraSpreadsheet.Model.CellStyleBase GetActiveCellValue(DevExpress.XtraSpreadsheet.Model.ICell cell) {
			return cell.Style;
		}
		/// <summary>
		/// Returns a new FormatCellStyleModifier on every call, so no modifier instance is shared
		/// between calls.
		/// </summary>
		protected override DevExpress.XtraSpreadsheet.Model.IFormatModifier<DevExpress.XtraSpreadsheet.Model.CellStyleBase> CreateFormatPropertyModifier() {
			return new DevExpress.XtraSpreadsheet.Model.FormatCellStyleModifier();
		}
	}
	#endregion
}
