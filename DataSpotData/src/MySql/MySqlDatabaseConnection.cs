using System.Data;
using System.Data.SqlClient;
using DataSpot.Data.Sql92;
using MySql.Data.MySqlClient;

namespace DataSpot.Data.MySql
{
	/// <summary>
	/// Database connection for MySQL.
	/// </summary>
	public class MySqlDatabaseConnection : DatabaseConnection
	{
		public const string VENDOR_NAME = "MySql";

		public MySqlDatabaseConnection(string name, string connectionString) : base(name, connectionString)
		{
		}

		public override string VendorName
		{
			get { return VENDOR_NAME; }
		}

		// override the base abstract method used to obtain interface to database schema info
		protected override IDatabaseSchemaProxy GetSchemaProxy()
		{
			return new MySqlSchemaProxy(this);
		}

		// override the base abstract method to execute SQL commands
		protected override DataSet ExecuteSql(string sql, string tableName)
		{
			MySqlDataAdapter da = new MySqlDataAdapter(sql, ConnectionString);
			DataSet ds = new DataSet();
			da.Fill(ds, tableName);
			return ds;
		}

		protected override DataSet ExecuteSql(string sql, string tableName, params SqlParameter[] sqlParams)
		{
			// The MySQL adapter opens and closes its own connection from the connection string
			// during Fill.
			MySqlDataAdapter da = new MySqlDataAdapter(sql, ConnectionString);
			if (sqlParams != null)
			{
				// SqlParameter objects cannot be added to a MySQL command, so only the name and
				// value of each are copied into new MySQL parameters; type, size and direction are
				// dropped.
				foreach (SqlParameter p in sqlParams)
				{
					da.SelectCommand.Parameters.AddWithValue(p.ParameterName, p.Value);
				}
			}
			DataSet ds = new DataSet();
			da.Fill(ds, tableName);
			return ds;
		}
	}
}
