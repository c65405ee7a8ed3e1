/*
 * Defines a menu command that applies the RedToBlack4 icon set as conditional formatting. The
 * class name carries no count, but the type and IconsCount both use four. Only constants are
 * overridden: the id, the string ids, the image key, the type and the count.
 * ApplyIconSetConditionalFormattingCommand supplies the behavior.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetRedToBlackCommand
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetRedToBlackCommand : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetRedToBlackCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetRedToBlack; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetRedToBlack; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetRedToBlackDescription; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetRedToBlack4"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.RedToBlack4; } }
		/// <summary>
		/// Returns 4 to match RedToBlack4. Change it together with IconSetType.
		/// </summary>
		protected override int IconsCount { get { return 4; } }
		#endregion
	}
	#endregion
}
