/*
 * Checks the spreadsheet commands that add icon set conditional formatting, remove conditional
 * formatting from a selection or from a whole sheet, and apply a cell style, as well as when their
 * menu states are enabled. xUnit builds a fresh instance for each test, so each test starts with a
 * new document of one sheet, a control that wraps it, and A1:C4 selected. The commands reach the
 * active sheet and its selection through that control.
 */
using System;
using System.Linq;
using DevExpress.Utils.Commands;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraSpreadsheet.Commands;
using DevExpress.XtraSpreadsheet.Internal;
using DevExpress.XtraSpreadsheet.Model;
using Xunit;

namespace Tests.DevExpress {
	public class SpreadsheetTests {
		/// <summary>
		/// Exposes the inner control whose in-place editor flags the commands check when they
		/// update their state.
		/// </summary>
		class Control : ISpreadsheetControl {
			public Control(DocumentModel document) {
				InnerControl = new InnerSpreadsheetControl(document);
			}
			public InnerSpreadsheetControl InnerControl { get; private set; }
		}

		readonly DocumentModel document = new DocumentModel();
		readonly Worksheet sheet;
		readonly Control control;

		public SpreadsheetTests() {
			sheet = document.AddSheet();
			control = new Control(document);
			// CellRange takes the left column, top row, right column and bottom row, so (0, 0, 2,
			// 3) covers columns A to C and rows 1 to 4, which the icon set test reads back as
			// A1:C4.
			sheet.Selection.SetSelection(new CellRange(0, 0, 2, 3));
		}

		/// <summary>
		/// The rule covers whatever is selected when the command runs, so the selection has to be
		/// set first.
		/// </summary>
		void AddRule(CellRange range) {
			sheet.Selection.SetSelection(range);
			new ConditionalFormattingIconSetFlags3Command(control).Execute();
		}

		/// <summary>
		/// Lists one entry per rule, separated by spaces; a rule split into several areas shows
		/// those areas joined by commas.
		/// </summary>
		string Rules(Worksheet worksheet) {
			return string.Join(" ", worksheet.ConditionalFormattings.Select(rule => rule.CellRange.ToString()));
		}

		[Theory]
		[InlineData(typeof(ConditionalFormattingIconSetArrows4GrayedCommand), IconSetType.ArrowsGray4, 4)]
		public void IconSetCommandAddsRuleOverSelection(Type commandType, IconSetType iconSet, int icons) {
			((Command)Activator.CreateInstance(commandType, control)).Execute();
			IconSetConditionalFormatting rule = (IconSetConditionalFormatting)sheet.ConditionalFormattings.Single();
			Assert.Equal("A1:C4", rule.CellRange.ToString());
			Assert.Equal(iconSet, rule.IconSet);
			Assert.Equal(icons, rule.IconCount);
			// Thresholds are spaced evenly from zero: with four icons, i * 100 / 4 gives 0, 25, 50
			// and 75.
			Assert.Equal(Enumerable.Range(0, icons).Select(i => i * 100 / icons), rule.Thresholds);
		}

		[Fact]
		public void RemoveClearsOnlyTheSelectedCells() {
			AddRule(new CellRange(0, 0, 2, 3));
			AddRule(new CellRange(4, 0, 4, 1));
			AddRule(new CellRange(1, 1, 1, 2));
			sheet.Selection.SetSelection(new CellRange(1, 1, 1, 2));
			// Removing B2:B3 drops the third rule entirely and leaves E1:E2 alone. It also cuts a
			// hole out of A1:C4, which becomes the four areas A1:C1, A4:C4, A2:A3 and C2:C3.
			new ConditionalFormattingRemoveCommand(control).Execute();
			Assert.Equal("A1:C1,A4:C4,A2:A3,C2:C3 E1:E2", Rules(sheet));
			sheet.Selection.SetSelection(new CellRange(0, 0, 4, 0));
			// Selecting A1:E1 then takes A1:C1 off the first rule and E1 off the second, which
			// leaves only E2 in the second.
			new ConditionalFormattingRemoveCommand(control).Execute();
			Assert.Equal("A4:C4,A2:A3,C2:C3 E2", Rules(sheet));
		}

		[Fact]
		public void RemoveFromSheetClearsEveryRuleOfTheActiveSheet() {
			Worksheet other = document.AddSheet();
			document.ActiveSheet = other;
			AddRule(new CellRange(0, 0, 0, 0));
			document.ActiveSheet = sheet;
			AddRule(new CellRange(0, 0, 2, 3));
			AddRule(new CellRange(5, 5, 6, 6));
			sheet.Selection.SetSelection(new CellRange(9, 9, 9, 9));
			// The selection J10 touches no rule, yet every rule on the active sheet goes, while
			// the A1 rule on the other sheet stays.
			new ConditionalFormattingRemoveFromSheetCommand(control).Execute();
			Assert.Empty(sheet.ConditionalFormattings);
			Assert.Equal("A1", Rules(other));
		}

		[Fact]
		public void CellStyleGoesToEverySelectedCell() {
			sheet.Selection.SetSelection(new CellRange(0, 0, 1, 1));
			FormatCellStyleCommand command = new FormatCellStyleCommand(control);
			IValueBasedCommandUIState<CellStyleBase> state = (IValueBasedCommandUIState<CellStyleBase>)command.CreateDefaultCommandUIState();
			CellStyleBase good = new CellStyleBase("Good");
			state.Value = good;
			// The style travels in the state's Value: each cell of the 2x2 selection gets it, and
			// a cell outside the selection keeps the normal style.
			command.Execute(state);
			ICell[] cells = { sheet.GetCell(0, 0), sheet.GetCell(1, 0), sheet.GetCell(0, 1), sheet.GetCell(1, 1) };
			Assert.All(cells, cell => Assert.Same(good, cell.Style));
			Assert.Same(document.NormalStyle, sheet.GetCell(2, 0).Style);

			// The parameterless Execute builds a fresh state that holds no style, and the cells
			// keep the style they already had.
			command.Execute();
			Assert.All(cells, cell => Assert.Same(good, cell.Style));
		}

		/// <summary>
		/// Follows the same path as Command.CanExecute: a default state that the command then
		/// updates.
		/// </summary>
		ICommandUIState State(SpreadsheetCommand command) {
			ICommandUIState state = command.CreateDefaultCommandUIState();
			command.UpdateUIState(state);
			return state;
		}

		[Fact]
		public void MenuStateFollowsDrawingEditorAndProtection() {
			SpreadsheetCommand[] commands = {
				new ConditionalFormattingIconSetStars3Command(control), new ConditionalFormattingRemoveCommand(control),
				new ConditionalFormattingRemoveFromSheetCommand(control), new FormatCellStyleCommand(control), new ConditionalFormattingRemoveCommandGroup(control)
			};
			Assert.All(commands, command => Assert.True(State(command).Enabled));
			ICommandUIState remove = new DefaultCommandUIState { Visible = false, Checked = true };
			// Updating a state sets Visible back to true and Checked to false, whatever they held
			// before.
			commands[1].UpdateUIState(remove);
			Assert.True(remove.Visible);
			Assert.False(remove.Checked);

			// While a drawing is selected, every one of the commands is disabled.
			sheet.Selection.IsDrawingSelected = true;
			Assert.All(commands, command => Assert.False(State(command).Enabled));
			sheet.Selection.IsDrawingSelected = false;

			control.InnerControl.IsInplaceEditorActive = true;
			// An active in-place editor disables every command except the remove command group,
			// while any in-place editor being active disables only that group.
			Assert.Equal(new[] { false, false, false, false, true }, commands.Select(command => State(command).Enabled));
			control.InnerControl.IsInplaceEditorActive = false;
			control.InnerControl.IsAnyInplaceEditorActive = true;
			Assert.Equal(new[] { true, true, true, true, false }, commands.Select(command => State(command).Enabled));
			control.InnerControl.IsAnyInplaceEditorActive = false;

			// A protected sheet disables all of the commands unless its protection leaves cell
			// formatting unlocked.
			sheet.IsProtected = true;
			Assert.All(commands, command => Assert.False(State(command).Enabled));
			sheet.Protection.FormatCellsLocked = false;
			Assert.All(commands, command => Assert.True(State(command).Enabled));
		}
	}
}
