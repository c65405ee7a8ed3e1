/*
 * Defines a menu command for the circled three-symbol icon set. It applies the model type
 * Symbols3, while the uncircled command uses Symbols23. It only overrides constants: the id, the
 * string ids, the image key, the type and the count. ApplyIconSetConditionalFormattingCommand
 * holds the behavior.
 */
namespace DevExpress.XtraSpreadsheet.Commands {
	#region ConditionalFormattingIconSetSymbols3CircledCommand
	/// <summary>
	/// ComVisible(true) exposes this class to COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConditionalFormattingIconSetSymbols3CircledCommand : ApplyIconSetConditionalFormattingCommand {
		public ConditionalFormattingIconSetSymbols3CircledCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingIconSetSymbols3Circled; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetSymbols3Circled; } }
		public override DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get { return DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId.MenuCmd_ConditionalFormattingIconSetSymbols3CircledDescription; } }
		public override string ImageName { get { return "ConditionalFormattinsIconSetSymbolsCircled3"; } }
		/// <summary>
		/// This command uses Symbols3. Swapping this value with the one in
		/// ConditionalFormattingIconSetSymbols3Command would exchange which icons each menu item
		/// applies.
		/// </summary>
		protected override DevExpress.XtraSpreadsheet.Model.IconSetType IconSetType { get { return DevExpress.XtraSpreadsheet.Model.IconSetType.Symbols3; } }
		protected override int IconsCount { get { return 3; } }
		#endregion
	}
	#endregion
}
