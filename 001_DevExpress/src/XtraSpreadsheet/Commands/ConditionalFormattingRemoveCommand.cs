/*
 * Removes conditional formatting from the currently selected cells of the active sheet and leaves
 * rules on other cells in place. ExecuteCore makes the change inside one UI update bracket, and
 * UpdateUIStateCore sets when the item is enabled.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingRemoveCommand
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingRemoveCommand : SpreadsheetMenuItemSimpleCommand {
		public ConditionalFormattingRemoveCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingRemove; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingRemove; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingRemoveDescription; } }
		#endregion
		/// <summary>
		/// Turns the selection into one range and subtracts it from the sheet's conditional
		/// formattings. The finally block runs EndUpdateFromUI even if the subtraction throws, so
		/// the Begin and End calls stay paired.
		/// </summary>
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdateFromUI();
			try {
				DevExpress.XtraSpreadsheet.Model.Worksheet activeSheet = DocumentModel.ActiveSheet;
				DevExpress.XtraSpreadsheet.Model.CellRangeBase range = activeSheet.Selection.AsRange();
				activeSheet.ConditionalFormattings.SubtractCellRange(range);
			} finally {
				DocumentModel.EndUpdateFromUI();
			}
		}
		/// <summary>
		/// Enabled only when there is an active sheet, no drawing is selected, no in-place editor
		/// is active, and protection exists without locking cell formatting. The item is always
		/// visible and never checked.
		/// </summary>
		protected override void UpdateUIStateCore(DevExpress.Utils.Commands.ICommandUIState state) {
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsInplaceEditorActive);
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
			state.Visible = true;
			state.Checked = false;
		}
	}
	#endregion
}
