/*
 * Clears every conditional formatting on the active sheet whatever the selection is, unlike
 * ConditionalFormattingRemoveCommand, which subtracts only the selected range. The work runs
 * inside a BeginUpdateFromUI/EndUpdateFromUI bracket, and the item shares that command's enabling
 * rules.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingRemoveFromSheetCommand
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingRemoveFromSheetCommand : SpreadsheetMenuItemSimpleCommand {
		public ConditionalFormattingRemoveFromSheetCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingRemoveFromSheet; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingRemoveFromSheet; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingRemoveFromSheetDescription; } }
		#endregion
		/// <summary>
		/// Calls InvalidateOrMarkDeleted on each conditional formatting of the sheet. With an empty
		/// collection only the update bracket runs, and the finally block still closes it if a call
		/// throws.
		/// </summary>
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdateFromUI();
			try {
				DevExpress.XtraSpreadsheet.Model.Worksheet worksheet = DocumentModel.ActiveSheet;
				foreach (DevExpress.XtraSpreadsheet.Model.ConditionalFormatting conditionalFormatting in worksheet.ConditionalFormattings)
					conditionalFormatting.InvalidateOrMarkDeleted();
			} finally {
				DocumentModel.EndUpdateFromUI();
			}
		}
		/// <summary>
		/// Enabled only with an active sheet, no selected drawing, no active in-place editor, and
		/// protection that exists without locking cell formatting. The item is always visible and
		/// never checked.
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
