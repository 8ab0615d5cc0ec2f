using System.Data;
using System.Data.SqlClient;

namespace DataSpot.Data.SqlServer
{
	/// <summary>
	/// Database connection for Microsoft SQL Server.
	/// </summary>
	public class SqlServerDatabaseConnection : DatabaseConnection
	{
		public const string VENDOR_NAME = "SQL Server";

		public SqlServerDatabaseConnection(string name, string connectionString) : base(name, connectionString)
		{
		}

		public override string VendorName
		{
			get { return VENDOR_NAME; }
		}

		// override the base abstract method used to obtain interface to database schema info
		protected override IDatabaseSchemaProxy GetSchemaProxy()
		{
			return new SqlServerSchemaProxy(this);
		}

		// override the base abstract method to execute SQL commands
		protected override DataSet ExecuteSql(string sql, string tableName, params SqlParameter[] sqlParams)
		{
			// The adapter opens and closes its own connection from the connection string during
			// Fill, so no connection object outlives this call.
			SqlDataAdapter da = new SqlDataAdapter(sql, ConnectionString);
			if (sqlParams != null)
			{
				// AddRange attaches the caller's parameter objects; a SqlParameter can belong to
				// only one collection at a time, so reusing them in a second call throws.
				da.SelectCommand.Parameters.AddRange(sqlParams);
			}
			DataSet ds = new DataSet();
            // Fill names the first result table after tableName; further result sets get that name
            // with 1, 2 and so on appended.
            da.Fill(ds, tableName);
			return ds;
		}

		protected override DataSet ExecuteSql(string sql, string tableName)
		{
			SqlDataAdapter da = new SqlDataAdapter(sql, ConnectionString);
			DataSet ds = new DataSet();
            da.Fill(ds, tableName);
			return ds;
		}
	}
}
