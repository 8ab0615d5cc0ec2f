/*
 * Reads database metadata from the SQL-92 information_schema views and turns the result rows into
 * entity lists: tables, columns, key relationships, stored procedures and functions, plus table
 * rows and single records. Every query goes through Connection.GetDataSet. Names of the form
 * schema.name are split by ParseEntityName, which treats the prefix as a schema only when it
 * appears in information_schema.schemata. Primary keys, foreign keys, incoming references and the
 * schema list are cached per instance, and this class never clears those caches. Most members are
 * virtual, so a dialect subclass can replace single queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DataSpot.Data.Entities;
using DataSpot.Data.Util;

namespace DataSpot.Data.Sql92
{
    public class Sql92SchemaProxy : IDatabaseSchemaProxy
    {
        /// <summary>
        /// Shared select list for GetTableColumns, GetTableColumn and GetColumns;
        /// GetTableColumnEntity reads exactly these column names from each row.
        /// </summary>
        private const string ColumnSelectList = "SELECT table_schema, table_name, column_name, data_type, character_maximum_length, is_nullable, column_default";

        /// <summary>
        /// Maps the table name, exactly as the caller passed it, to its primary key column; tables
        /// without a key are never stored here.
        /// </summary>
        protected Dictionary<string, string> _primaryKeys = new Dictionary<string, string>();
        /// <summary>
        /// Foreign keys declared on a table, keyed by the caller's table name; empty lists are
        /// stored too.
        /// </summary>
        protected Dictionary<string, List<TableForeignKey>> _tableFKColumnsCache = new Dictionary<string, List<TableForeignKey>>();
        /// <summary>
        /// Foreign keys in other tables that point at a table, keyed the same way.
        /// </summary>
        protected Dictionary<string, List<TableForeignKey>> _tableRefsCache = new Dictionary<string, List<TableForeignKey>>();
        
        public Sql92SchemaProxy(DatabaseConnection connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// Display name of the dialect; subclasses override it.
        /// </summary>
        public virtual string Name 
        {
            get { return "SQL-92 Standard"; }
        }

        public DatabaseConnection Connection { get; private set; }

        /// <summary>
        /// Returns the part after a recognized schema prefix, e.g. dbo.Orders gives Orders when
        /// schema dbo exists, otherwise the whole string; the result is also used to name returned
        /// DataTables.
        /// </summary>
        public virtual string GetEntityName(string name)
        {
            return ParseEntityName(name)[1];
        }

		/// <summary>
		/// Builds a TableColumn from one row shaped by ColumnSelectList. is_nullable is upper-cased
		/// before it is compared with YES. character_maximum_length is read as Int64 and capped, so
		/// 3000000000 becomes 2147483647, and a null length gives a null Size.
		/// </summary>
		private TableColumn GetTableColumnEntity(DataRow row, bool isPrimaryKey = false, bool isForeignKey = false)
		{
			return new TableColumn
			{
				ColumnName = row.Field<string>("column_name"), 
				DataType = row.Field<string>("data_type"),
				DefaultValue = row.Field<string>("column_default"),
				IsNullable = row.Field<string>("is_nullable").ToUpper() == "YES", 
				Size = row.IsNull("character_maximum_length") ? (int?)null : (int)Math.Min(Convert.ToInt64(row["character_maximum_length"]), int.MaxValue),
				TableSchema = row.Field<string>("table_schema"),
				TableName = row.Field<string>("table_name"), 
				IsPrimaryKey = isPrimaryKey, 
				IsForeignKey = isForeignKey
			};
		}

        public List<Table> GetTables(string filter, bool nameStartsWithFilter)
        {
            string sql = "SELECT table_name, table_schema FROM information_schema.tables WHERE table_type='BASE TABLE' AND table_name LIKE @filter ORDER BY table_name";
            
            // We're always doing a 'contains' style search for tables.
            if (String.IsNullOrEmpty(filter))
            {
                // With an empty or null filter the pattern is a lone %, so every base table
                // matches.
                filter = "%";
            }
            else
            {
                // For example, filter ord gives %ord%, or ord% when nameStartsWithFilter is true;
                // % and _ typed in the filter keep their LIKE meaning.
                filter = (nameStartsWithFilter ? "" : "%") + filter + "%";
            }

            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@filter", filter));
            return ds.Tables[0].AsEnumerable().Select(row => new Table() 
            {
                TableName = row.Field<string>("table_name"), 
                TableSchema = row.Field<string>("table_schema"),
            }).ToList();
        }

        /// <summary>
        /// Returns every column of one table in column-name order, flagging key columns from the
        /// cached key lookups.
        /// </summary>
        public List<TableColumn> GetTableColumns(string tableName)
        {
            // With an empty alias the condition reads table_name = '...' directly, since only the
            // columns view is queried.
            string sql = Sql92SchemaProxy.ColumnSelectList + " FROM information_schema.Columns WHERE " + GetTableWhereClause(tableName, "") + " ORDER BY column_name";
            var ds = Connection.GetDataSet(sql, GetEntityName(tableName));

		    var pkColumn = GetTablePrimaryKeyColumn(tableName);
            var fkColumns = GetTableForeignKeyColumns(tableName);
            
			// A column is flagged primary key only when it equals the single name from
			// GetTablePrimaryKeyColumn, and flagged foreign key when any foreign key declared on
			// this table uses it as the referencing column.
			var columns = 
							from row in ds.Tables[0].AsEnumerable()
							select GetTableColumnEntity(row, pkColumn == row.Field<string>("column_name"),
								fkColumns.Any(fk => fk.FkColumnName == row.Field<string>("column_name")));

			return columns.ToList();
        }

		/// <summary>
		/// Looks up one column of a table, or returns null when no row matches; IsPrimaryKey and
		/// IsForeignKey stay false because no key lookups run here.
		/// </summary>
		public virtual TableColumn GetTableColumn(string tableName, string columnName)
		{
			string sql = Sql92SchemaProxy.ColumnSelectList + " FROM information_schema.Columns WHERE " + GetTableWhereClause(tableName, "") + " AND  column_name = @columnName ORDER BY column_name";
			// A null columnName is sent as an empty string.
			var ds = Connection.GetDataSet(sql, GetEntityName(tableName), new SqlParameter("@columnName", columnName ?? ""));

			if (ds.Tables[0].Rows.Count > 0)
			{
				var row = ds.Tables[0].Rows[0];
				return GetTableColumnEntity(row);
			}

			return null;
		}

		/// <summary>
		/// Asks QueryFilterFactory whether values of the column's data type are quoted; a column
		/// that cannot be found raises ApplicationException rather than returning false.
		/// </summary>
		public virtual bool IsQuotedValueColumn(string tableName, string columnName)
		{
			var c = GetTableColumn(tableName, columnName);
			if (c != null)
			{
				return QueryFilterFactory.IsQuotedDatatype(c.DataType);
			}

			throw new ApplicationException("Could not get column info for table: " + tableName + "; column: " + columnName);
		}

        /// <summary>
        /// Builds SELECT TOP maxRows * FROM tableName, then a WHERE from QueryFilterFactory when
        /// filters exist and an ORDER BY with sort as given. For example, maxRows 50, no filters
        /// and sort Name give SELECT TOP 50 * FROM Orders ORDER BY Name.
        /// </summary>
        public virtual DataSet GetTableRows(string tableName, int maxRows, List<ColumnFilter> filters, string sort)
        {
			StringBuilder sb = new StringBuilder();
			
			sb.Append("SELECT TOP ").Append(maxRows).Append(" * FROM ").Append(tableName);
			if (filters != null && filters.Count > 0)
			{
				string filter = QueryFilterFactory.ToQueryString(filters);
				sb.Append(" WHERE ").Append(filter);
			}

            if (!String.IsNullOrEmpty(sort))
            {
                sb.Append(" ORDER BY ").Append(sort);
            }
			// The result DataTable is named after the table without its schema.
			return Connection.GetDataSet(sb.ToString(), GetEntityName(tableName));
        }

		/// <summary>
		/// Fetches a record by primary key value after resolving the key column name.
		/// </summary>
		public List<ColumnValue> GetTableRecord(string tableName, string primaryKey) 
		{
			string colName = GetTablePrimaryKeyColumn(tableName);
			// A table without a primary key has no record to fetch by key.
			if (colName == "")
				return new List<ColumnValue>();
			return GetTableRecord(tableName, colName, primaryKey);
		}

		/// <summary>
		/// Reads the first row where columnName equals columnValue and returns one ColumnValue per
		/// column, in GetTableColumns order, carrying the key flags; when no row matches, the list
		/// is empty. Values are taken straight from the row, so SQL nulls arrive as DBNull.
		/// </summary>
		public virtual List<ColumnValue> GetTableRecord(string tableName, string columnName, string columnValue) 
		{
			List<ColumnValue> result = new List<ColumnValue>();
			string sql = "select top 1 * from " + tableName + " where " + columnName + " = @columnValue";
			// The value is bound as a string parameter, and null is sent as an empty string.
			var rows = Connection.GetDataSet(sql, "Table", new SqlParameter("@columnValue", columnValue ?? "")).Tables[0].Rows;

			if (rows.Count > 0) 
			{
				DataRow row = rows[0];
			    // Column metadata is fetched only once a row exists, and each metadata column name
			    // indexes into that row.
			    var tableColumns = GetTableColumns(tableName);
				foreach(var tableColumn in tableColumns)
				{
                    result.Add(new ColumnValue()
                    {
                        ColumnName = tableColumn.ColumnName,
                        Value = row[tableColumn.ColumnName],
                        IsForeignKey = tableColumn.IsForeignKey,
                        IsPrimaryKey = tableColumn.IsPrimaryKey
                    });
				}

				return result;
			}

			return result;
		}

		/// <summary>
		/// Returns null for DBNull and any other value unchanged.
		/// </summary>
		private object DBNullCheck(object p)
		{
			if (p is DBNull)
				return null;

			return p;
		}

        /// <summary>
        /// Searches every table for columns whose names match, ordered by table name. An empty
        /// filter needs no special case: it becomes %% when nameStartsWithFilter is false and %
        /// when it is true, and both match all columns. The key flags stay false.
        /// </summary>
        public List<TableColumn> GetColumns(string filter, bool nameStartsWithFilter)
        {
            if (!nameStartsWithFilter)
            {
                filter = "%" + filter;
            }
            string sql = Sql92SchemaProxy.ColumnSelectList + " FROM information_schema.Columns WHERE column_name LIKE @filter ORDER BY table_name";
            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@filter", filter + "%"));

            return (from row in ds.Tables[0].AsEnumerable()
                    select GetTableColumnEntity(row)).ToList();
        }
    
        /// <summary>
        /// Joins each base table to its PRIMARY KEY constraint and to that constraint's key
        /// columns, then returns the column_name of the first result row. The table filter uses the
        /// T. prefix.
        /// </summary>
        public virtual string GetTablePrimaryKeyColumn(string tableName)
        {
            if (!_primaryKeys.ContainsKey(tableName))
            {
                var sql = 
                    "SELECT cu.table_name, cu.column_name " +
                    "FROM information_schema.tables as t " +
                    "JOIN information_schema.table_constraints as tc " +
                    "  ON tc.table_catalog = t.table_catalog " +
                    "  AND tc.table_schema = t.table_schema " +
                    "  AND tc.table_name = t.table_name " +
                    "  AND tc.constraint_type = 'PRIMARY KEY' " +
                    "JOIN information_schema.key_column_usage as cu " +
                    "  ON cu.constraint_catalog = tc.constraint_catalog " +
                    "  AND cu.constraint_schema = tc.constraint_schema " +
                    "  AND cu.constraint_name = tc.constraint_name " +
                    "WHERE t.table_type = 'BASE TABLE' AND " + GetTableWhereClause(tableName, "T.");

                var ds = Connection.GetDataSet(sql);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // An empty string means no primary key, and it is not cached, so a table
                    // without a key is queried again on every call.
                    return "";
                }

                // Only the first row's column is kept, and the query has no ORDER BY.
                _primaryKeys[tableName] = ds.Tables[0].Rows[0]["COLUMN_NAME"].ToString();
            }

            return _primaryKeys[tableName];
        }

        /// <summary>
        /// Lists the foreign keys declared on this table. Each referential constraint is joined to
        /// its own key columns (KCU1, the referencing side) and to the key columns of the unique
        /// constraint it refers to (KCU2, the referenced side). Columns are paired by
        /// ordinal_position, so the columns of a multi-column key line up. The table filter applies
        /// to KCU1.
        /// </summary>
        public virtual List<TableForeignKey> GetTableForeignKeyColumns(string tableName)
        {
            if (!_tableFKColumnsCache.ContainsKey(tableName))
            {
				var sql = 
					"SELECT kcu1.column_name AS 'FK_COLUMN_NAME', kcu1.table_name AS 'FK_TABLE_NAME', kcu1.table_schema AS 'FK_TABLE_SCHEMA', kcu2.table_schema, kcu2.table_name, kcu2.column_name " +
					"FROM information_schema.referential_constraints RC " +
					"JOIN information_schema.key_column_usage KCU1 " +
					"  ON kcu1.constraint_catalog = rc.constraint_catalog " +
					"  AND kcu1.constraint_schema =  rc.constraint_schema " +
					"  AND kcu1.constraint_name = rc.constraint_name " +
					"JOIN information_schema.key_column_usage KCU2 " +
					"  ON kcu2.constraint_catalog = rc.unique_constraint_catalog " +
					"  AND kcu2.constraint_schema = rc.unique_constraint_schema " +
					"  AND kcu2.constraint_name =  rc.unique_constraint_name " +
					"WHERE kcu1.ordinal_position = kcu2.ordinal_position AND " + GetTableWhereClause(tableName, "KCU1.") +  " ORDER BY kcu1.column_name";

                var ds = Connection.GetDataSet(sql, "Table");
                var enumRows = 
					from row in ds.Tables[0].AsEnumerable()
					select new TableForeignKey()
					{
						// The plain fields hold the referenced table and column; the Fk fields
						// hold this table's referencing column.
						TableName = row.Field<string>("table_name"),
						ColumnName = row.Field<string>("column_name"),
						TableSchema = row.Field<string>("table_schema"),
						FkTableName = row.Field<string>("FK_TABLE_NAME"),
						FkColumnName = row.Field<string>("FK_COLUMN_NAME"),
						FkTableSchema = row.Field<string>("FK_TABLE_SCHEMA")
					};

                // The list is cached even when empty, so a table without foreign keys is not
                // queried again.
                _tableFKColumnsCache[tableName] = enumRows.ToList();
            }
            return _tableFKColumnsCache[tableName];
        }

        /// <summary>
        /// Uses the same join as GetTableForeignKeyColumns but filters on KCU2, so it returns
        /// foreign keys in other tables that point at this table, ordered by referencing table
        /// name.
        /// </summary>
        public virtual List<TableForeignKey> GetTableReferences(string tableName)
        {
            if (!_tableRefsCache.ContainsKey(tableName))
            {
                var sql =
                    "SELECT kcu1.column_name AS 'FK_COLUMN_NAME', kcu1.table_name AS 'FK_TABLE_NAME', kcu1.table_schema AS 'FK_TABLE_SCHEMA', kcu2.table_schema, kcu2.table_name, kcu2.column_name " +
                    "FROM information_schema.referential_constraints RC " +
                    "JOIN information_schema.key_column_usage KCU1 " +
                    "  ON kcu1.constraint_catalog = rc.constraint_catalog " +
                    "  AND kcu1.constraint_schema =  rc.constraint_schema " +
                    "  AND kcu1.constraint_name = rc.constraint_name " +
                    "JOIN information_schema.key_column_usage kcu2 " +
                    "  ON kcu2.constraint_catalog = rc.unique_constraint_catalog " +
                    "  AND kcu2.constraint_schema = rc.unique_constraint_schema " +
                    "  AND kcu2.constraint_name =  rc.unique_constraint_name " +
                    "WHERE kcu1.ordinal_position = kcu2.ordinal_position AND " + GetTableWhereClause(tableName, "KCU2.") + " ORDER BY kcu1.table_name";

                var ds = Connection.GetDataSet(sql, "Table");
                var enumRows =
                    from row in ds.Tables[0].AsEnumerable()
                    select new TableForeignKey()
                    {
                        // The field meaning matches GetTableForeignKeyColumns: the Fk fields
                        // describe the other, referencing table, and the plain fields describe
                        // this table's referenced column.
                        TableName = row.Field<string>("table_name"),
                        ColumnName = row.Field<string>("column_name"),
                        TableSchema = row.Field<string>("table_schema"),
                        FkTableName = row.Field<string>("FK_TABLE_NAME"),
                        FkColumnName = row.Field<string>("FK_COLUMN_NAME"),
                        FkTableSchema = row.Field<string>("FK_TABLE_SCHEMA")
                    };

                _tableRefsCache[tableName] = enumRows.ToList();
            }

            return _tableRefsCache[tableName];
        }

        public List<Routine> GetStoredProcs(string filter, bool nameStartsWithFilter)
        {
            return GetRoutines("PROCEDURE", filter, nameStartsWithFilter);
        }

        public virtual string GetStoredProcDefinition(string sprocName)
        {
            return GetRoutineDefinition("PROCEDURE", sprocName);
        }

        public List<RoutineParameter> GetStoredProcParameters(string sprocName)
        {
            // Procedures and functions share one parameter lookup, which does not filter by
            // routine type.
            return GetRoutineParameters(sprocName);
        }

        public virtual DataSet ExecuteStoredProc(string sprocName, string paramList)
        {
            // The parameter list is appended as given, e.g. GetOrders with 5, 'x' gives exec
            // GetOrders 5, 'x'.
            string sql = "exec " + sprocName + " " + paramList;
            return Connection.GetDataSet(sql, "Table");
        }

        public List<Routine> SearchStoredProcs(string search)
        {
            return SearchRoutines("PROCEDURE", search);
        }
        
        public List<Routine> GetFunctions(string filter, bool nameStartsWithFilter)
        {
            return GetRoutines("FUNCTION", filter, nameStartsWithFilter);
        }

        public virtual string GetFunctionDefinition(string fnName)
        {
            return GetRoutineDefinition("FUNCTION", fnName);
        }

        public List<RoutineParameter> GetFunctionParameters(string fnName)
        {
            return GetRoutineParameters(fnName);
        }

        public virtual DataSet ExecuteFunction(string fnName, string paramList)
        {
            // For example, fnName dbo.Tax with paramList 10 gives SELECT dbo.Tax(10) AS Result,
            // one row with one column.
            string sql = "SELECT " + fnName + "(" + paramList + ") AS Result";
            return Connection.GetDataSet(sql, "Table");
        }

        public List<Routine> SearchFunctions(string search)
        {
            return SearchRoutines("FUNCTION", search);
        }

        /// <summary>
        /// Builds an inline condition on table_name, plus table_schema when the name has a
        /// recognized schema, doubling single quotes in each value. The alias must include its
        /// trailing dot. For example, dbo.O'Brien with alias KCU1. gives KCU1.table_name =
        /// 'O''Brien' AND KCU1.table_schema = 'dbo'.
        /// </summary>
        protected virtual string GetTableWhereClause(string tableName, string tableAlias)
        {
            var parts = ParseEntityName(tableName);
            var result = tableAlias + "table_name = '" + parts[1].Replace("'", "''") + "'";
            if (parts[0] != "")
            {
                result += " AND " + tableAlias + "table_schema = '" + parts[0].Replace("'", "''") + "'";
            }

            return result;
        }

        /// <summary>
        /// Splits at the first dot into [schema, name]. The prefix counts as a schema only when
        /// IsValidSchema finds it; if it does not, or the name has no dot, or the dot is the first
        /// character, the schema is empty and the whole string is the name. For example, a.b.c with
        /// schema a gives [a, b.c], and Sales.Q1 with no Sales schema gives ['', Sales.Q1]. The
        /// name must not be null.
        /// </summary>
        protected virtual string[] ParseEntityName(string name)
        {
            var result = new string[2];
			var pos = name.IndexOf('.');
			
			if (pos > 0)
			{
				result[0] = name.Substring(0, pos);
				if (IsValidSchema(result[0]))
				{
					result[1] = name.Substring(pos + 1);
					return result;
				}
			}

			result[0] = "";
			result[1] = name;
            
			return result;
        }

        /// <summary>
        /// Loads every schema name on first use and afterwards filters that cached DataTable in
        /// memory; quotes are doubled so that the name fits the filter expression.
        /// </summary>
        protected virtual bool IsValidSchema(string schema)
        {
            if (_schemata == null)
            {
                _schemata = Connection.GetDataSet("SELECT schema_name FROM information_schema.schemata");
            }

            return _schemata.Tables[0].Select("schema_name = '" + schema.Replace("'", "''") + "'").Length > 0;
        }

        /// <summary>
        /// Null until IsValidSchema first runs, then holds the schemata query result.
        /// </summary>
        private DataSet _schemata;
        
        /// <summary>
        /// Lists routines of the given type, inlined into the SQL, ordered by name. A non-empty
        /// filter becomes a LIKE pattern, e.g. get gives %get%, or get% when nameStartsWithFilter
        /// is true. An empty filter adds no condition, though the parameter is still sent.
        /// </summary>
        protected List<Routine> GetRoutines(string routineType, string filter, bool nameStartsWithFilter)
        {
            string sql = "SELECT routine_schema, routine_name FROM information_schema.routines WHERE routine_type='" + routineType + "'";

			if (filter != "")
			{
				sql += " AND routine_name LIKE @filter";
				filter = (nameStartsWithFilter ? "" : "%") + filter + "%";
			}
			sql += " ORDER BY routine_name";

            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@filter", filter));

            var enumRows = from row in ds.Tables[0].AsEnumerable()
                           select new Routine()
                           {
                               Name = row.Field<string>("routine_name"),
                               Schema = row.Field<string>("routine_schema")
                           };

            return enumRows.ToList();
        }

        /// <summary>
        /// Splits a possibly schema-qualified name and hands it to the three-argument overload,
        /// which subclasses may replace.
        /// </summary>
        protected virtual string GetRoutineDefinition(string routineType, string name)
        {
            var parts = ParseEntityName(name);
            return GetRoutineDefinition(routineType, parts[0], parts[1]);
        }

        /// <summary>
        /// Returns routine_definition of the first matching routine, or an empty string when none
        /// matches. The schema condition is added only for a non-empty schema, while both
        /// parameters are always bound.
        /// </summary>
        protected virtual string GetRoutineDefinition(string routineType, string schema, string name)
        {
            string sql = "SELECT routine_name, routine_schema, routine_definition FROM information_schema.routines WHERE routine_type='" + routineType + "' AND routine_name=@name";
            if (schema != "")
            {
                sql += " AND routine_schema=@schema";
            }

            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@name", name ?? ""), new SqlParameter("@schema", schema ?? ""));

            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["routine_definition"].ToString();
            }

            return "";
        }

        protected List<RoutineParameter> GetRoutineParameters(string name)
        {
            var parts = ParseEntityName(name);
            return GetRoutineParameters(parts[0], parts[1]);
        }

        protected List<RoutineParameter> GetRoutineParameters(string schema, string name)
        {
            // The @schema = '' test lets an empty schema match routines in any schema; parameters
            // come back in declared order.
            string sql = "SELECT parameter_name, data_type FROM information_schema.parameters WHERE specific_name = @name AND (@schema = '' OR specific_schema = @schema) ORDER BY ordinal_position ASC";
            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@name", name ?? ""), new SqlParameter("@schema", schema ?? ""));

            var enumRows = from row in ds.Tables[0].AsEnumerable()
                           select new RoutineParameter()
                           {
                               Name = row.Field<string>("parameter_name"),
                               DataType = row.Field<string>("data_type")
                           };

            return enumRows.ToList();
        }

        /// <summary>
        /// Finds routines of the given type whose definition contains the search text, e.g. Orders
        /// gives %Orders%; an empty search lists every routine of that type.
        /// </summary>
        protected List<Routine> SearchRoutines(string routineType, string search)
        {
            string sql = "SELECT routine_schema, routine_name FROM information_schema.routines WHERE routine_type='" + routineType + "'";

            if (search != "")
            {
                sql += " AND routine_definition LIKE @search";
            }

            sql += " ORDER BY routine_name";

            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@search", "%" + search + "%"));

            var enumRows = from row in ds.Tables[0].AsEnumerable()
                           select new Routine()
                           {
                               Name = row.Field<string>("routine_name"),
                               Schema = row.Field<string>("routine_schema")
                           };

            return enumRows.ToList();
        }
    }
}
