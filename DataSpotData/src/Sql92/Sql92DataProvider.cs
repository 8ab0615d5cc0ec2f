using System.Data;
using System.Data.SqlClient;

namespace DataSpot.Data.Sql92
{
    /// <summary>
    /// A data provider that uses the Sql92-standard information-schema for getting:
    /// 
    /// * Tables and Columns
    /// * Primary and Foreign keys
    /// * Stored Procedures and Functions
    /// </summary>
    internal class Sql92DataProvider
    {
        public Sql92DataProvider(DatabaseConnection connection)
        {
            Connection = connection;
        }

        public DatabaseConnection Connection { get; private set; }
        

        /// <summary>
        /// An empty filter lists every base table; otherwise "abc" becomes "abc%" when
        /// nameStartsWithFilter is true, or "%abc%" when false.
        /// </summary>
        public DataSet GetTables(string filter, bool nameStartsWithFilter)
        {
            string sql = "SELECT table_name, table_schema FROM information_schema.tables WHERE table_type='BASE TABLE' ";

            string pattern = "";
            // A null filter also passes this check and yields "%%", matching every name.
            if (filter != "")
            {
                sql += " AND table_name LIKE @filter";
                if (!nameStartsWithFilter)
                {
                    pattern += "%";
                }
                pattern += filter + "%";
            }
            sql += " ORDER BY table_name";

            return Connection.GetDataSet(sql, "Table", new SqlParameter("@filter", pattern));
        }
    }
}
