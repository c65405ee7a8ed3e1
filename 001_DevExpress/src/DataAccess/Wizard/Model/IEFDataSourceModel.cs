using System.Collections.Generic;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DataAccess.Wizard.Model {
	// What the wizard knows of an Entity Framework data source.
	public interface IEFDataSourceModel {
		EFDataConnection DataConnection { get; }
		// A filter expression per table name.
		IDictionary<string, string> Filters { get; set; }
		// The names of the stored procedures.
		string[] StoredProceduresInfo { get; }
	}
	// A connection that gives the schema it was made with.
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
