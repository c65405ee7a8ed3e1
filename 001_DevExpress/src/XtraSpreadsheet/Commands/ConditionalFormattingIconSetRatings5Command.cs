/*
 * Defines a menu command that applies the Rating5 icon set as conditional formatting. It holds no
 * state and only overrides constants: the command id, the caption and description string ids, the
 * image key, the icon set type and the icon count. The behavior lives in
 * ApplyIconSetConditionalFormattingCommand.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetRatings5Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetRatings5Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetRatings5Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetRatings5; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetRatings5; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetRatings5Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetRating5"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Rating5; } }
		/// <summary>
		/// Returns 5 to match Rating5. The count and the type are separate hand-written values that
		/// must stay consistent.
		/// </summary>
		protected override int IconsCount { get { return 5; } }
		#endregion
	}
	#endregion
}
