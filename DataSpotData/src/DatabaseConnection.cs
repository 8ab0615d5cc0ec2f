/*
 * Base for vendor connections: the constructor keeps the name and connection string and asks the
 * subclass for its schema proxy, and each GetDataSet overload logs the SQL, times the vendor's
 * ExecuteSql with a stopwatch and logs the elapsed milliseconds. Subclasses supply query
 * execution, the proxy and the vendor name.
 */
using System.Data;
using System.Data.SqlClient;

namespace DataSpot.Data
{
    using System.Diagnostics;

    public abstract class DatabaseConnection
    {
        private string _name;
        private string _connectionString;
        private IDatabaseSchemaProxy _schemaProxy;

        public DatabaseConnection(string name, string connectionString)
        {
            _name = name;
            _connectionString = connectionString;
            // This virtual call runs before the subclass constructor body, so GetSchemaProxy must
            // not depend on fields the subclass sets there.
            _schemaProxy = GetSchemaProxy();
        }

        public string Name 
        {
            get { return _name; }
        }

        public string ConnectionString
        {
            get { return _connectionString; }
        }

        public IDatabaseSchemaProxy SchemaProxy
        {
            get { return _schemaProxy; }
            protected set { _schemaProxy = value; }
        }

        public DataSet GetDataSet(string sql, string tableName, params SqlParameter[] sqlParams)
        {
            // Log just before and after the request.
            Log(sql);
            
            Stopwatch st = new Stopwatch();
            st.Start();

            // If ExecuteSql throws, the exception passes to the caller and no timing line is
            // logged.
            var result = ExecuteSql(sql, tableName, sqlParams);
            
            st.Stop();

            Log(st.ElapsedMilliseconds + "ms");
            
            return result;
        }

        public DataSet GetDataSet(string sql, string tableName = "Table")
        {
            // Log just before and after the request.
            Log(sql);

            Stopwatch st = new Stopwatch();
            st.Start();
         
            var result = ExecuteSql(sql, tableName);
            
            st.Stop();

            Log(st.ElapsedMilliseconds + "ms");
            
            return result;
        }

        private void Log(string sql)
        {
            // Each line starts with the connection's name, so logs from several open connections
            // stay apart.
            SqlLog.Debug(Name + ": " + sql);
        }

        protected abstract DataSet ExecuteSql(string sql, string tableName);
        protected abstract DataSet ExecuteSql(string sql, string tableName, params SqlParameter[] sqlParams);
        protected abstract IDatabaseSchemaProxy GetSchemaProxy();

        public abstract string VendorName { get; }
    }
}
