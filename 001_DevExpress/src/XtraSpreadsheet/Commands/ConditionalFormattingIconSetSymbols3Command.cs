/*
 * Defines a menu command that applies the model icon set Symbols23 as conditional formatting. Its
 * image key is ConditionalFormattinsIconSetSymbols3. The class has no state and only overrides the
 * id, the string ids, the image key, the type and the count for
 * ApplyIconSetConditionalFormattingCommand.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetSymbols3Command
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetSymbols3Command : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetSymbols3Command(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetSymbols3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetSymbols3; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetSymbols3Description; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetSymbols3"; } }
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Symbols23; } }
		/// <summary>
		/// Returns 3 to match the three icons of Symbols23. The count is kept separately from the
		/// type.
		/// </summary>
		protected override int IconsCount { get { return 3; } }
		#endregion
	}
	#endregion
}
