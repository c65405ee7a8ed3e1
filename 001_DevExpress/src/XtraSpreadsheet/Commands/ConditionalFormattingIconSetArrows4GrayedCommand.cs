/*
 * Defines a menu command that applies the ArrowsGray4 icon set as conditional formatting. The
 * class keeps no state and only overrides fixed values: the command id, the caption and
 * description string ids, the image key, the icon set type and the icon count. All behavior comes
 * from ApplyIconSetConditionalFormattingCommand.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetArrows4GrayedCommand
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetArrows4GrayedCommand : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetArrows4GrayedCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetArrows4Grayed; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetArrows4Grayed; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetArrows4GrayedDescription; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetArrowsGray4"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.ArrowsGray4; } }
		/// <summary>
		/// Returns 4 to match the four icons of ArrowsGray4. The count and the type are both set by
		/// hand, so change them together.
		/// </summary>
		protected override int IconsCount { get { return 4; } }
		#endregion
	}
	#endregion
}
