// Stand-in for the outside wizard framework (DevExpress.Data.WizardFramework) that hosts wizard
// pages, and for the database table description (DevExpress.Xpo.DB.DBTable).
namespace DevExpress.Data.WizardFramework {
	public abstract class WizardPageBase<TView, TModel> {
		readonly TView view;
		protected WizardPageBase(TView view) {
			this.view = view;
		}
		public TView View { get { return view; } }
		/// <summary>
		/// The wizard sets the model before it begins the page.
		/// </summary>
		public TModel Model { get; set; }
		public virtual bool MoveNextEnabled { get { return true; } }
		public virtual bool FinishEnabled { get { return false; } }
		public virtual void Begin() {
		}
		public virtual void Commit() {
		}
	}
}
namespace DevExpress.Xpo.DB {
	public class DBTable {
		public DBTable(string name) {
			Name = name;
		}
		public string Name { get; set; }
	}
}
