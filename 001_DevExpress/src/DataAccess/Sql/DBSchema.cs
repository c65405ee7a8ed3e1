using DevExpress.Xpo.DB;

namespace DevExpress.DataAccess.Sql {
    /// <summary>
    /// The tables and views of a data source.
    /// </summary>
    public class DBSchema {
        public DBSchema(DBTable[] tables, DBTable[] views) {
            Tables = tables;
            Views = views;
        }
        public DBTable[] Tables { get; private set; }
        public DBTable[] Views { get; private set; }
    }
}
