/*
 * Last wizard step for an Entity Framework data source. Begin loads the connection's schema and
 * passes the model's filters and a name-keyed map of its tables and views to the view. Commit
 * copies the edited filters back into the model. Next is disabled and Finish enabled.
 */
using System.Linq;
using System.Collections.Generic;
using DevExpress.Data.WizardFramework;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Xpo.DB;

namespace DevExpress.DataAccess.Wizard.Presenters {
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ConfigureEFFiltersPage<TModel> : WizardPageBase<IConfigureEFFiltersPageView, TModel> where TModel : class, IEFDataSourceModel {
		DevExpress.DataAccess.Sql.DBSchema dbSchema;
		public ConfigureEFFiltersPage(IConfigureEFFiltersPageView view) : base(view) {
		}
		public override bool MoveNextEnabled { get { return false; } }
		public override bool FinishEnabled { get { return true; } }
		public override void Begin() {
			dbSchema = Model.DataConnection.GetDBSchema();
			// A table and a view with the same name make ToDictionary throw.
			IDictionary<string, DBTable> dbTables = dbSchema.Tables.Union(dbSchema.Views).ToDictionary(dbTable => dbTable.Name, dbTable => dbTable);
			View.Initialize(Model.Filters, dbTables);
		}
		public override void Commit() {
			Model.Filters = View.Filters;
		}
		protected bool ShouldChooseDataMember() {
			// Uses the schema loaded by Begin, so it must not run before Begin.
			return dbSchema.Tables.Any() || dbSchema.Views.Any() || Model.StoredProceduresInfo.Length > 1;
		}
	}
}
