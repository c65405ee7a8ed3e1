/*
 * Defines a menu command that applies the ArrowsGray5 icon set as conditional formatting. Like the
 * other icon set commands, it stores nothing itself and overrides only the id, the string ids, the
 * image key, the icon set type and the icon count. ApplyIconSetConditionalFormattingCommand
 * carries all behavior.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetArrows5GrayedCommand
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetArrows5GrayedCommand : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetArrows5GrayedCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetArrows5Grayed; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetArrows5Grayed; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetArrows5GrayedDescription; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetArrowsGray5"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.ArrowsGray5; } }
		/// <summary>
		/// The count 5 pairs with ArrowsGray5 above. The base class receives these as two
		/// independent values, so keep them consistent.
		/// </summary>
		protected override int IconsCount { get { return 5; } }
		#endregion
	}
	#endregion
}
