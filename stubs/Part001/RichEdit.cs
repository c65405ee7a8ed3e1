// Stand-in for the outside rich text engine (DevExpress.XtraRichEdit) that report fields plug
// into: the control, field codes, field values and the document's field options; and for the
// summary types (DevExpress.Data.SummaryItemType).
using System.Collections.Generic;
using System.Text;

namespace DevExpress.Data {
	public enum SummaryItemType {
		Sum,
		Min,
		Max,
		Count,
		Average
	}
}
namespace DevExpress.XtraRichEdit {
	/// <summary>
	/// The control that edits the document.
	/// </summary>
	public interface IRichEditControl {
	}
	public class FieldOptions {
	}
}
namespace DevExpress.XtraRichEdit.Model {
	public class DocumentModel {
		public DocumentModel(FieldOptions fieldOptions) {
			FieldOptions = fieldOptions;
		}
		public FieldOptions FieldOptions { get; private set; }
	}
	public class PieceTable {
		public PieceTable(DocumentModel documentModel) {
			DocumentModel = documentModel;
		}
		public DocumentModel DocumentModel { get; private set; }
	}
}
namespace DevExpress.XtraRichEdit.Fields {
	public abstract class CalculatedFieldBase {
		/// <summary>
		/// Its argument is a .NET format string, such as "{0:N2}".
		/// </summary>
		public static readonly string FrameworkStringFormatSwitch = "fmt";
	}
	public class CalculatedFieldValue {
		public static readonly CalculatedFieldValue Null = new CalculatedFieldValue(null);
		public CalculatedFieldValue(object value) {
			Value = value;
		}
		public object Value { get; private set; }
	}
	/// <summary>
	/// The switches of a field code such as SNTEXT Price \ef "n/a" \eef: each \name switch, with
	/// the quoted or bare word that follows it as its argument.
	/// </summary>
	public class InstructionCollection {
		readonly Dictionary<string, string> switches = new Dictionary<string, string>();
		public InstructionCollection(string fieldCode) {
			string lastSwitch = null;
			foreach(string token in Tokenize(fieldCode)) {
				if(token.StartsWith("\\")) {
					lastSwitch = token.Substring(1);
					switches[lastSwitch] = null;
				} else if(lastSwitch != null) {
					switches[lastSwitch] = token.Trim('"');
					lastSwitch = null;
				}
			}
		}
		static IEnumerable<string> Tokenize(string fieldCode) {
			StringBuilder token = new StringBuilder();
			bool quoted = false;
			foreach(char c in fieldCode) {
				if(c == '"')
					quoted = !quoted;
				if(char.IsWhiteSpace(c) && !quoted) {
					if(token.Length > 0)
						yield return token.ToString();
					token.Clear();
				} else
					token.Append(c);
			}
			if(token.Length > 0)
				yield return token.ToString();
		}
		/// <summary>
		/// The switch's argument; null when the switch is absent or has none.
		/// </summary>
		public string GetString(string switchName) {
			string value;
			return switches.TryGetValue(switchName, out value) ? value : null;
		}
		/// <summary>
		/// Whether the switch is there.
		/// </summary>
		public bool GetBool(string switchName) {
			return switches.ContainsKey(switchName);
		}
	}
}
