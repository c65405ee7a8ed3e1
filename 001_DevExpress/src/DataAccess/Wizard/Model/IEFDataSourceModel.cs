using System.Collections.Generic;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DataAccess.Wizard.Model {
	/// <summary>
	/// What the wizard knows of an Entity Framework data source.
	/// </summary>
	public interface IEFDataSourceModel {
		EFDataConnection DataConnection { get; }
		/// <summary>
		/// A filter expression per table name.
		/// </summary>
		IDictionary<string, string> Filters { get; set; }
		/// <summary>
		/// The names of the stored procedures.
		/// </summary>
		string[] StoredProceduresInfo { get; }
	}
	/// <summary>
	/// A connection that gives the schema it was made with.
	/// </summary>
	public class EFDataConnection {
		readonly DBSchema schema;
		public EFDataConnection(DBSchema schema) {
			this.schema = schema;
		}
		public DBSchema GetDBSchema() {
			return schema;
		}
	}
}
