/*
 * Defines a menu command that applies the Quarters5 icon set as conditional formatting. It
 * overrides only constant properties (the command id, the caption and description string ids, the
 * image key, the icon set type and the icon count) and inherits its behavior from
 * ApplyIconSetConditionalFormattingCommand.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetQuarters5Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetQuarters5Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetQuarters5Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetQuarters5; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetQuarters5; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetQuarters5Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetQuarters5"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Quarters5; } }
		/// <summary>
		/// Returns 5 to match Quarters5. The type and the count are separate literals, so a change
		/// to one needs the other checked.
		/// </summary>
		protected override int IconsCount { get { return 5; } }
		#endregion
	}
	#endregion
}
