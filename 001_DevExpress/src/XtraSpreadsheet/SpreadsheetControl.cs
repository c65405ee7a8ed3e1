namespace DevExpress.XtraSpreadsheet {
	#region ISpreadsheetControl
	/// <summary>
	/// The control that hands the commands its inner control.
	/// </summary>
	public interface ISpreadsheetControl {
		DevExpress.XtraSpreadsheet.Internal.InnerSpreadsheetControl InnerControl { get; }
	}
	#endregion
}
namespace DevExpress.XtraSpreadsheet.Internal {
	#region InnerSpreadsheetControl
	/// <summary>
	/// Holds the document and the in-place editor flags that the commands read.
	/// </summary>
	public class InnerSpreadsheetControl {
		readonly DevExpress.XtraSpreadsheet.Model.DocumentModel documentModel;
		public InnerSpreadsheetControl(DevExpress.XtraSpreadsheet.Model.DocumentModel documentModel) {
			this.documentModel = documentModel;
		}
		public DevExpress.XtraSpreadsheet.Model.DocumentModel DocumentModel { get { return documentModel; } }
		/// <summary>
		/// The cell editor of the active sheet is open.
		/// </summary>
		public bool IsInplaceEditorActive { get; set; }
		/// <summary>
		/// Any in-place editor is open, the cell editor or another one.
		/// </summary>
		public bool IsAnyInplaceEditorActive { get; set; }
	}
	#endregion
	#region SubstituteImageNameAttribute
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public sealed class SubstituteImageNameAttribute : System.Attribute {
		public SubstituteImageNameAttribute(string imageName) {
		}
	}
	#endregion
}
