/*
 * Defines a menu command that applies the Stars3 icon set as conditional formatting. It holds no
 * state and overrides only the command id, the caption and description string ids, the image key,
 * the icon set type and the icon count. ApplyIconSetConditionalFormattingCommand does the rest.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetStars3Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetStars3Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetStars3Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetStars3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetStars3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetStars3Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetStars3"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Stars3; } }
		/// <summary>
		/// Returns 3 for the three icons of Stars3. Keep it in step with IconSetType.
		/// </summary>
		protected override int IconsCount { get { return 3; } }
		#endregion
	}
	#endregion
}
