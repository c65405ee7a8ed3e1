using System.Collections.Generic;
using DevExpress.Xpo.DB;

namespace DevExpress.DataAccess.Wizard.Views {
	/// <summary>
	/// The page's view: shows the filters for the tables and views by name, and gives back the
	/// filters edited there.
	/// </summary>
	public interface IConfigureEFFiltersPageView {
		void Initialize(IDictionary<string, string> filters, IDictionary<string, DBTable> tables);
		IDictionary<string, string> Filters { get; }
	}
}
