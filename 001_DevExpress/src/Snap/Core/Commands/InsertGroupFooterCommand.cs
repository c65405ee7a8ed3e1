using DevExpress.Data;
using DevExpress.Snap.Core.Native;

namespace DevExpress.Snap.Core.Commands {
	/// <summary>
	/// Gives a list a footer for the group on DataFieldName, holding one summary field.
	/// </summary>
	public class InsertGroupFooterCommand {
		public static readonly string SummaryFunctionSwitch = "sf";
		public static readonly string SummaryDisplaySwitch = "sd";
		public InsertGroupFooterCommand(DevExpress.XtraRichEdit.IRichEditControl richEditControl) {
		}
		public SnapListFieldInfo EditedFieldInfo { get; set; }
		public SummaryItemType SummaryType { get; set; }
		/// <summary>
		/// The field the list is grouped by.
		/// </summary>
		public string DataFieldName { get; set; }
		/// <summary>
		/// The type of the summary field.
		/// </summary>
		public string DataFieldType { get; set; }
		/// <summary>
		/// The column that is summed up.
		/// </summary>
		public string SummaryDataFieldName { get; set; }
		protected virtual string GetSummaryDisplayDataFieldName() {
			return SummaryDataFieldName;
		}
		/// <summary>
		/// The summary field's code, for example: SNTEXT "Amount" \sf Sum \sd "Amount".
		/// </summary>
		protected virtual string GetFieldCodeCore() {
			return string.Format("{0} \"{1}\" \\{2} {3} \\{4} \"{5}\"", DataFieldType, SummaryDataFieldName, SummaryFunctionSwitch, SummaryType, SummaryDisplaySwitch, GetSummaryDisplayDataFieldName());
		}
		public void Execute() {
			EditedFieldInfo.GroupFooters[DataFieldName] = GetFieldCodeCore();
		}
	}
}
