/*
 * Defines a menu command that applies the colored Arrows5 icon set as conditional formatting. It
 * holds no state and only overrides constants: the command id, the caption and description string
 * ids, the image key, the icon set type and the icon count. The inherited
 * ApplyIconSetConditionalFormattingCommand does the work.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetArrows5ColoredCommand
	/// <summary>
	/// ComVisible(true) makes this class visible to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetArrows5ColoredCommand : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetArrows5ColoredCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetArrows5Colored; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetArrows5Colored; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetArrows5ColoredDescription; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetArrows5"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Arrows5; } }
		/// <summary>
		/// The value 5 must agree with the five icons of Arrows5, since the base class receives the
		/// count and the type as separate overrides.
		/// </summary>
		protected override int IconsCount { get { return 5; } }
		#endregion
	}
	#endregion
}
