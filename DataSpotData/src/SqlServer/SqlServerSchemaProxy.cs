/*
 * Specializes the SQL-92 schema proxy for SQL Server. It reports its own name and reads routine
 * source through sp_helptext, joining the returned Text rows in order; every other query comes
 * from the base class.
 */
using System.Data.SqlClient;
using System.Text;
using DataSpot.Data.Sql92;

namespace DataSpot.Data.SqlServer
{
    public class SqlServerSchemaProxy : Sql92SchemaProxy
    {
        public SqlServerSchemaProxy(DatabaseConnection connection) : base(connection) {}

        public override string Name
        {
            get { return "SQL Server"; }
        }

        protected override string GetRoutineDefinition(string routineType, string schema, string name)
        {
            string sql = "exec sp_helptext @name";
            // The routine type is not used. With no schema only the bare name is passed, and
            // otherwise schema.name, e.g. dbo and GetOrders give dbo.GetOrders.
            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@name", string.IsNullOrEmpty(schema) ? name ?? "" : schema + "." + name));

            StringBuilder sb = new StringBuilder();
            foreach(System.Data.DataRow row in ds.Tables[0].Rows)
            {
                sb.Append(row["Text"].ToString());
            }

            return sb.ToString();
        }
    }
}
