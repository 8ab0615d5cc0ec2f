using System.Data;
using System.Data.SqlClient;

namespace DataSpot.Data.Test
{
	/// <summary>
	/// Database connection for testing.
	/// </summary>
	public class TestDatabaseConnection : DatabaseConnection
	{
		/// <summary>
		/// Returns empty data for every query without touching any server, so the connection string
		/// is ignored.
		/// </summary>
		public const string VENDOR_NAME = "Test";

		public TestDatabaseConnection(string name, string connectionString) : base(name, connectionString)
		{
		}

		public override string VendorName
		{
			get { return VENDOR_NAME; }
		}

		// override the base abstract method used to obtain interface to database schema info
		protected override IDatabaseSchemaProxy GetSchemaProxy()
		{
			// A new proxy over shared static test data is made on every call.
			return new TestSchemaProxy();
		}

		// override the base abstract method to execute SQL commands
		protected override DataSet ExecuteSql(string sql, string tableName)
		{
			DataSet ds = new DataSet();
			return ds;
		}

		protected override DataSet ExecuteSql(string sql, string tableName, params SqlParameter[] sqlParams)
		{
			DataSet ds = new DataSet();
			return ds;
		}
	}
}
