using DevExpress.Data;
using DevExpress.Snap.Core.Native;

namespace DevExpress.Snap.Core.Commands {
	/// <summary>
	/// Gives a list a footer for the group on DataFieldName, holding one summary field.
	/// </summary>
	public class InsertGroupFooterCommand {
		public static readonly string SummaryFunctionSwitch = "sf";
		public static readonly string SummaryDisplaySwitch = "sd";
		readonly DevExpress.XtraRichEdit.IRichEditControl richEditControl;
		public InsertGroupFooterCommand(DevExpress.XtraRichEdit.IRichEditControl richEditControl) {
			this.richEditControl = richEditControl;
		}
		public SnapListFieldInfo EditedFieldInfo { get; set; }
		public SummaryItemType SummaryType { get; set; }
		// The field the list is grouped by.
		public string DataFieldName { get; set; }
		// The type of the summary field.
		public string DataFieldType { get; set; }
		// The column that is summed up.
		public string SummaryDataFieldName { get; set; }
		protected virtual string GetSummaryDisplayDataFieldName() {
			return SummaryDataFieldName;
		}
		// For example: SNTEXT "Amount" \sf Sum \sd "Amount".
		protected virtual string GetFieldCodeCore() {
			return string.Format("{0} \"{1}\" \\{2} {3} \\{4} \"{5}\"", DataFieldType, SummaryDataFieldName, SummaryFunctionSwitch, SummaryType, SummaryDisplaySwitch, GetSummaryDisplayDataFieldName());
		}
		public void Execute() {
			EditedFieldInfo.GroupFooters[DataFieldName] = GetFieldCodeCore();
		}
	}
}
