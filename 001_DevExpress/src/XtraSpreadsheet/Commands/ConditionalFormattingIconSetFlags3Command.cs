/*
 * Defines a menu command that applies the Flags3 icon set as conditional formatting. It has no
 * fields and no logic of its own; it passes a fixed id, string ids, an image key, an icon set type
 * and an icon count to ApplyIconSetConditionalFormattingCommand.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetFlags3Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetFlags3Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetFlags3Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetFlags3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetFlags3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetFlags3Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetFlags3"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Flags3; } }
		/// <summary>
		/// Returns 3 to match the three icons of Flags3. The count is not derived from the type, so
		/// both must be edited together.
		/// </summary>
		protected override int IconsCount { get { return 3; } }
		#endregion
	}
	#endregion
}
