/*
 * Sets up a group-footer insertion entirely from constructor arguments and extends the field code
 * built by the base command with a quoted framework format switch.
 */
using System.Text;
using DevExpress.Data;
using DevExpress.Snap.Core.Native;
using DevExpress.XtraRichEdit.Fields;

namespace DevExpress.Snap.Core.Commands {
	public class InsertGroupFooterCommand2 : InsertGroupFooterCommand {
		private readonly string summaryDisplayDataFieldName;
		private readonly string frameworkFormatString;
		public InsertGroupFooterCommand2(DevExpress.XtraRichEdit.IRichEditControl richEditControl, SnapListFieldInfo snapListFieldInfo, string dataFieldName, string summaryDataFieldName, string summaryDisplayDataFieldName, SummaryItemType summaryItemType, string frameworkFormatString)
			: base(richEditControl) {
			EditedFieldInfo = snapListFieldInfo;
			SummaryType = summaryItemType;
			DataFieldName = dataFieldName;
			// The data field type is always the text field type, whatever data field name is
			// passed in.
			DataFieldType = DevExpress.Snap.Core.Fields.SNTextField.FieldType;
			SummaryDataFieldName = summaryDataFieldName;
			this.summaryDisplayDataFieldName = summaryDisplayDataFieldName;
			this.frameworkFormatString = frameworkFormatString;
		}
		/// <summary>
		/// Returns the display field name supplied to the constructor in place of the base
		/// command's own choice.
		/// </summary>
		protected override string GetSummaryDisplayDataFieldName() {
			return summaryDisplayDataFieldName;
		}
		protected override string GetFieldCodeCore() {
			StringBuilder resultBuilder = new StringBuilder(base.GetFieldCodeCore());
			// Appends a space, a backslash with the switch name, and the format string in double
			// quotes to the end of the base field code.
			resultBuilder.AppendFormat(" \\{0} \"{1}\"", CalculatedFieldBase.FrameworkStringFormatSwitch, frameworkFormatString);
			return resultBuilder.ToString();
		}
	}
}
