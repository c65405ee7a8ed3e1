/*
 * Defines a menu command that applies the Boxes5 icon set as conditional formatting. It only
 * supplies constants to ApplyIconSetConditionalFormattingCommand: the command id, the caption and
 * description string ids, the image key, the icon set type and the number of icons.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetBoxes5Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetBoxes5Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetBoxes5Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetBoxes5; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetBoxes5; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetBoxes5Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetBoxes5"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Boxes5; } }
		/// <summary>
		/// Returns 5 for the five icons of Boxes5. Update this value together with IconSetType if
		/// the set changes.
		/// </summary>
		protected override int IconsCount { get { return 5; } }
		#endregion
	}
	#endregion
}
