/*
 * Defines a menu command that applies the TrafficLights4 icon set as conditional formatting. It
 * holds no state and overrides only constants: the command id, the caption and description string
 * ids, the image key, the icon set type and the icon count.
 * ApplyIconSetConditionalFormattingCommand holds the behavior.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetTrafficLights4Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetTrafficLights4Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetTrafficLights4Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetTrafficLights4; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetTrafficLights4; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetTrafficLights4Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetTrafficLights4"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.TrafficLights4; } }
		/// <summary>
		/// Returns 4 for the four icons of TrafficLights4. Both values are separate literals, so
		/// change them together.
		/// </summary>
		protected override int IconsCount { get { return 4; } }
		#endregion
	}
	#endregion
}
