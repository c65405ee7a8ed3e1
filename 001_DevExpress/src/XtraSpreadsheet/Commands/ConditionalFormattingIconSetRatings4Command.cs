/*
 * Defines a menu command that applies the Rating4 icon set as conditional formatting. It stores no
 * state and only hands fixed values to ApplyIconSetConditionalFormattingCommand: the command id,
 * the string ids, the image key, the icon set type and the icon count.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetRatings4Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetRatings4Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetRatings4Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetRatings4; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetRatings4; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetRatings4Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetRating4"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Rating4; } }
		/// <summary>
		/// Returns 4 for the four icons of Rating4. Nothing ties this number to the type
		/// automatically, so keep the two in step.
		/// </summary>
		protected override int IconsCount { get { return 4; } }
		#endregion
	}
	#endregion
}
