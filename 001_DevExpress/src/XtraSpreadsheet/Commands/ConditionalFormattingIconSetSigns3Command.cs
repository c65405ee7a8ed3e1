/*
 * Defines a menu command that applies the Signs3 icon set as conditional formatting. It keeps no
 * state and only overrides fixed values (the command id, the caption and description string ids,
 * the image key, the icon set type and the icon count) for
 * ApplyIconSetConditionalFormattingCommand.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetSigns3Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetSigns3Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetSigns3Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetSigns3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetSigns3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetSigns3Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetSigns3"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Signs3; } }
		/// <summary>
		/// Returns 3 to match Signs3. Both values are literals, so edit them as a pair.
		/// </summary>
		protected override int IconsCount { get { return 3; } }
		#endregion
	}
	#endregion
}
