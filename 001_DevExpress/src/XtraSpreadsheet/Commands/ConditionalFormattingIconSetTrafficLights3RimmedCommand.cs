/*
 * Defines a menu command for the rimmed three-light traffic icon set. It applies the model type
 * TrafficLights23, while the unrimmed command uses TrafficLights13. It keeps no state and only
 * supplies the id, the string ids, the image key, the type and the count to
 * ApplyIconSetConditionalFormattingCommand.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetTrafficLights3RimmedCommand
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetTrafficLights3RimmedCommand : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetTrafficLights3RimmedCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetTrafficLights3Rimmed; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetTrafficLights3Rimmed; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetTrafficLights3RimmedDescription; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetTrafficLightsRimmed3"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.TrafficLights23; } }
		/// <summary>
		/// Returns 3 to match TrafficLights23. The image key above is the only rimmed-specific name
		/// besides the id and the string ids.
		/// </summary>
		protected override int IconsCount { get { return 3; } }
		#endregion
	}
	#endregion
}
