using System.Collections.Generic;

namespace DevExpress.Snap.Core.Native {
	/// <summary>
	/// A list field of a report.
	/// </summary>
	public class SnapListFieldInfo {
		readonly Dictionary<string, string> groupFooters = new Dictionary<string, string>();
		/// <summary>
		/// The field code of the summary field in the footer of each group, by the field the group
		/// is on.
		/// </summary>
		public IDictionary<string, string> GroupFooters { get { return groupFooters; } }
	}
}
