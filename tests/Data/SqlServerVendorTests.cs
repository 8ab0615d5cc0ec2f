using System.Data;
using System.Data.SqlClient;
using DataSpot.Data;
using DataSpot.Data.SqlServer;
using Xunit;

namespace DataSpot.Tests.Data
{
    /// <summary>
    /// SQL Server's schema proxy over a connection that answers from memory, as no SQL Server runs
    /// here: it knows the schemata dbo and sales, and gives sp_helptext's Text rows for the one
    /// routine sales.totals.
    /// </summary>
    public class SqlServerVendorTests
    {
        class MemoryConnection : DatabaseConnection
        {
            public MemoryConnection() : base("s", "") {}

            public override string VendorName
            {
                get { return SqlServerDatabaseConnection.VENDOR_NAME; }
            }

            protected override IDatabaseSchemaProxy GetSchemaProxy()
            {
                return new SqlServerSchemaProxy(this);
            }

            protected override DataSet ExecuteSql(string sql, string tableName)
            {
                return Rows(tableName, "schema_name", "dbo", "sales");
            }

            protected override DataSet ExecuteSql(string sql, string tableName, params SqlParameter[] sqlParams)
            {
                return sqlParams[0].Value.Equals("sales.totals") ? Rows(tableName, "Text", "CREATE PROCEDURE totals ", "AS SELECT 1") : Rows(tableName, "Text");
            }

            static DataSet Rows(string tableName, string column, params object[] values)
            {
                var ds = new DataSet();
                ds.Tables.Add(tableName).Columns.Add(column);
                foreach (object value in values)
                    ds.Tables[0].Rows.Add(value);
                return ds;
            }
        }

        [Fact]
        public void DefinitionOfRoutineInItsSchema()
        {
            Assert.Equal("CREATE PROCEDURE totals AS SELECT 1", new MemoryConnection().SchemaProxy.GetStoredProcDefinition("sales.totals"));
        }
    }
}
