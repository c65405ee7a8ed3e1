/*
 * Defines a command group for clearing conditional formatting. It carries ids, caption and
 * description keys and an image key, and its only logic is UpdateUIStateCore.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingRemoveCommandGroup
	/// <summary>
	/// SubstituteImageName supplies the name ClearRules in addition to the ImageName override
	/// below.
	/// </summary>
	[DevExpress.XtraSpreadsheet.Internal.SubstituteImageName("ClearRules")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingRemoveCommandGroup : DevExpress.XtraSpreadsheet.Commands.Internal.SpreadsheetCommandGroup {
		public ConditionalFormattingRemoveCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingRemoveCommandGroup; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingRemoveCommandGroup; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingRemoveCommandGroupDescription; } }
		public override string ImageName { get { return "ConditionalFormattingClearRules"; } }
		#endregion
		/// <summary>
		/// Uses the same enabling rules as the two remove commands, except that it tests
		/// IsAnyInplaceEditorActive instead of IsInplaceEditorActive. It does not set Visible or
		/// Checked itself.
		/// </summary>
		protected override void UpdateUIStateCore(DevExpress.Utils.Commands.ICommandUIState state) {
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsAnyInplaceEditorActive);
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
		}
	}
	#endregion
}
