/*
 * Runs three console demos in turn, each on its own objects: spreadsheet commands that add and
 * clear icon-set rules and apply a cell style, a table layout saved and loaded back followed by an
 * Entity Framework filters page, and a report group footer whose summary field code is fed to a
 * text field with and without the empty-data alias. The classes above Program supply the callers'
 * side: the control gives commands an inner control over the caller's document, the view prints
 * what it gets and adds an Orders filter, and the model only holds properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Snap.Core.Commands;
using DevExpress.Snap.Core.Fields;
using DevExpress.Snap.Core.Native;
using DevExpress.Snap.Core.Options;
using DevExpress.Utils;
using DevExpress.Utils.Commands;
using DevExpress.Xpo.DB;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Fields;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraSpreadsheet.Commands;
using DevExpress.XtraSpreadsheet.Internal;
using SheetModel = DevExpress.XtraSpreadsheet.Model;

namespace Example {
	// The callers' part: the control, the wizard's view and model, and the report's control.
	class SpreadsheetControl : ISpreadsheetControl {
		public SpreadsheetControl(SheetModel.DocumentModel document) {
			// The inner control keeps a reference to this same document, so commands run through
			// the control change the sheet the caller prints from.
			InnerControl = new InnerSpreadsheetControl(document);
		}
		public InnerSpreadsheetControl InnerControl { get; private set; }
	}
	class FiltersView : IConfigureEFFiltersPageView {
		public void Initialize(IDictionary<string, string> filters, IDictionary<string, DBTable> tables) {
			Console.WriteLine("  the view received the filters {0} and the tables {1}", Program.Show(filters), string.Join(", ", tables.Keys));
			// Copies the incoming filters so the caller's dictionary is left as it was; the
			// indexer adds an Orders filter or replaces one already there, so a Customers filter
			// coming in ends up next to Orders.
			Filters = new Dictionary<string, string>(filters) { ["Orders"] = "[Total] > 100" };
		}
		public IDictionary<string, string> Filters { get; private set; }
	}
	class EFModel : IEFDataSourceModel {
		public EFDataConnection DataConnection { get; set; }
		public IDictionary<string, string> Filters { get; set; }
		public string[] StoredProceduresInfo { get; set; }
	}
	class ReportControl : IRichEditControl {
	}

	static class Program {
		static void Main() {
			Spreadsheet();
			DataAccess();
			Report();
		}

		internal static string Show(IDictionary<string, string> filters) {
			// Joins the pairs in the dictionary's order, for example {Customers: [Country] =
			// 'France'; Orders: [Total] > 100}; an empty dictionary gives {}.
			return "{" + string.Join("; ", filters.Select(pair => pair.Key + ": " + pair.Value)) + "}";
		}

		static void PrintRules(SheetModel.Worksheet sheet, string when) {
			Console.WriteLine("  rules {0}:", when);
			// Each rule is cast to an icon-set rule, so any other kind of rule in the collection
			// throws InvalidCastException; rules marked deleted are skipped by the collection's
			// enumerator.
			foreach(SheetModel.IconSetConditionalFormatting rule in sheet.ConditionalFormattings)
				Console.WriteLine("    {0} on {1}, {2} icons from {3} percent", rule.IconSet, rule.CellRange, rule.IconCount, string.Join("/", rule.Thresholds));
		}

		static void Spreadsheet() {
			Console.WriteLine("Spreadsheet");
			SheetModel.DocumentModel document = new SheetModel.DocumentModel();
			SheetModel.Worksheet sheet = document.AddSheet();
			SpreadsheetControl control = new SpreadsheetControl(document);
			// CellRange takes left, top, right, bottom, so (0, 0, 2, 3) covers columns A to C and
			// rows 1 to 4 and prints as A1:C4.
			sheet.Selection.SetSelection(new SheetModel.CellRange(0, 0, 2, 3));
			Console.WriteLine("  selected {0}", sheet.Selection.AsRange());
			new ConditionalFormattingIconSetTrafficLights4Command(control).Execute();
			new ConditionalFormattingIconSetStars3Command(control).Execute();
			PrintRules(sheet, "after two icon sets");
			// (1, 1, 1, 2) is B2:B3; taking B2:B3 out of A1:C4 with CellRangeBase.Exclude leaves
			// four areas in this order: A1:C1, A4:C4, A2:A3, C2:C3.
			sheet.Selection.SetSelection(new SheetModel.CellRange(1, 1, 1, 2));
			new ConditionalFormattingRemoveCommand(control).Execute();
			PrintRules(sheet, "after clearing B2:B3");
			new ConditionalFormattingRemoveFromSheetCommand(control).Execute();
			PrintRules(sheet, "after clearing the sheet");

			sheet.Selection.SetSelection(new SheetModel.CellRange(0, 0, 1, 1));
			FormatCellStyleCommand style = new FormatCellStyleCommand(control);
			// The cast expects a state whose value is a CellStyleBase and throws
			// InvalidCastException for any other kind.
			IValueBasedCommandUIState<SheetModel.CellStyleBase> state = (IValueBasedCommandUIState<SheetModel.CellStyleBase>)style.CreateDefaultCommandUIState();
			state.Value = new SheetModel.CellStyleBase("Good");
			style.Execute(state);
			Console.WriteLine("  styles after applying Good to {0}:", sheet.Selection.AsRange());
			// Prints A1 to C3 row by row; reading a cell never stored creates it with the
			// document's Normal style, so such cells print Normal.
			for(int row = 0; row < 3; row++)
				Console.WriteLine("    " + string.Join(" ", Enumerable.Range(0, 3).Select(column => new SheetModel.CellRange(column, row, column, row) + "=" + sheet.GetCell(column, row).Style)));
		}

		static void DataAccess() {
			Console.WriteLine("Data access");
			TableMetaInfo layout = new TableMetaInfo { Pos = new PointFloat(10, 20), UserData = "Customers" };
			string xml = layout.Save().ToString();
			TableMetaInfo loaded = TableMetaInfo.Load(xml);
			Console.WriteLine("  saved {0}, loaded back at ({1}, {2}) size {3}x{4} with {5}", xml, loaded.Pos.X, loaded.Pos.Y, loaded.Size.Width, loaded.Size.Height, loaded.UserData);
			TableMetaInfo legacy = TableMetaInfo.Load("1|2|3|4");
			Console.WriteLine("  legacy 1|2|3|4 loaded at ({0}, {1}) size {2}x{3}", legacy.Pos.X, legacy.Pos.Y, legacy.Size.Width, legacy.Size.Height);

			DBSchema schema = new DBSchema(new[] { new DBTable("Customers"), new DBTable("Orders") }, new[] { new DBTable("BigOrders") });
			EFModel model = new EFModel { DataConnection = new EFDataConnection(schema), Filters = new Dictionary<string, string> { ["Customers"] = "[Country] = 'France'" }, StoredProceduresInfo = new string[0] };
			ConfigureEFFiltersPage<EFModel> page = new ConfigureEFFiltersPage<EFModel>(new FiltersView()) { Model = model };
			page.Begin();
			page.Commit();
			Console.WriteLine("  the model holds the filters {0}", Show(model.Filters));
		}

		static void Report() {
			Console.WriteLine("Report");
			SnapListFieldInfo list = new SnapListFieldInfo();
			new InsertGroupFooterCommand2(new ReportControl(), list, "Country", "Amount", "Amount", SummaryItemType.Sum, "{0:N2}").Execute();
			// GroupFooters is a plain dictionary, so this throws KeyNotFoundException if nothing
			// was stored under Country.
			string code = list.GroupFooters["Country"];
			Console.WriteLine("  the footer of the Country group holds {0}", code);
			foreach(bool option in new[] { true, false }) {
				SNTextField field = new SNTextField();
				// The stored code gets an n/a alias and the eef switch appended, and each pass
				// builds a fresh document with the option on, then off.
				field.Initialize(new PieceTable(new DocumentModel(new SnapFieldOptions { EnableEmptyFieldDataAlias = option })), new InstructionCollection(code + " \\ef \"n/a\" \\eef"));
				CalculatedFieldValue value = field.GetCalculatedValue(null);
				// A Null result prints the field's alias; any other result prints the wrapped
				// value.
				Console.WriteLine("  document option {0}: null data shows \"{1}\"", option ? "on" : "off", value == CalculatedFieldValue.Null ? field.EmptyFieldDataAlias : value.Value);
			}
		}
	}
}
