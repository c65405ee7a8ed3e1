/*
 * Defines a menu command for the plain three-light traffic icon set. It applies the model type
 * TrafficLights13, while the rimmed variant uses TrafficLights23. It overrides only constants: the
 * id, the string ids, the image key, the type and the count.
 * ApplyIconSetConditionalFormattingCommand does the work.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetTrafficLights3Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetTrafficLights3Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetTrafficLights3Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetTrafficLights3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetTrafficLights3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetTrafficLights3Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetTrafficLights3"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.TrafficLights13; } }
		/// <summary>
		/// Returns 3 to match TrafficLights13. This value and IconSetType must change together.
		/// </summary>
		protected override int IconsCount { get { return 3; } }
		#endregion
	}
	#endregion
}
