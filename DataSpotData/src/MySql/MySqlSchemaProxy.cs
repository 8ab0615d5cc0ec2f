/*
 * Adapts the shared SQL-92 schema proxy to MySQL syntax: row and record reads end in LIMIT, stored
 * procedures run through CALL, and key metadata is read from information_schema.key_column_usage.
 * A name given by the caller is split by ParseEntityName into schema and table. An empty schema
 * part matches the table in any schema. Primary keys and both foreign key lists are stored per
 * table name in the base class's dictionaries, so later calls for the same name skip the query.
 * GetTableForeignKeyColumns and GetTableReferences share one query builder and differ only in
 * which side of the key row must equal the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DataSpot.Data.Entities;
using DataSpot.Data.Sql92;
using DataSpot.Data.Util;

namespace DataSpot.Data.MySql
{
    /// <summary>
    /// MySQL's (and MariaDB's) dialect where the SQL-92 queries fail: LIMIT instead of TOP, CALL
    /// instead of exec, and keys read from key_column_usage, which names every primary key PRIMARY
    /// and keeps the referenced table and column on each foreign key row.
    /// </summary>
    public class MySqlSchemaProxy : Sql92SchemaProxy
    {
        public MySqlSchemaProxy(DatabaseConnection connection) : base(connection) {}

        /// <summary>
        /// Builds SELECT * FROM table, then an optional WHERE and ORDER BY, then LIMIT. For
        /// example, ("orders", 1, [customer_id = 1], "id DESC") yields the filter text after WHERE,
        /// then ORDER BY id DESC LIMIT 1. The sort text is inserted as given. The DataSet's table
        /// takes the name GetEntityName gives.
        /// </summary>
        public override DataSet GetTableRows(string tableName, int maxRows, List<ColumnFilter> filters, string sort)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT * FROM ").Append(tableName);
            // A null or empty filter list adds no WHERE clause, so every row is a candidate up to
            // the limit.
            if (filters != null && filters.Count > 0)
            {
                sb.Append(" WHERE ").Append(QueryFilterFactory.ToQueryString(filters));
            }

            if (!String.IsNullOrEmpty(sort))
            {
                sb.Append(" ORDER BY ").Append(sort);
            }
            // MySQL takes LIMIT after ORDER BY, so it is appended last and cuts the already sorted
            // rows.
            sb.Append(" LIMIT ").Append(maxRows);
            return Connection.GetDataSet(sb.ToString(), GetEntityName(tableName));
        }

        /// <summary>
        /// Finds the first row whose column equals the value and pairs each column from
        /// GetTableColumns with that row's value and key flags. With no match, the result is an
        /// empty list.
        /// </summary>
        public override List<ColumnValue> GetTableRecord(string tableName, string columnName, string columnValue)
        {
            string sql = "SELECT * FROM " + tableName + " WHERE " + columnName + " = @columnValue LIMIT 1";
            // The value goes in as a parameter, not as SQL text. A null value is sent as an empty
            // string.
            var rows = Connection.GetDataSet(sql, "Table", new SqlParameter("@columnValue", columnValue ?? "")).Tables[0].Rows;

            if (rows.Count == 0)
            {
                return new List<ColumnValue>();
            }

            // Iterates the metadata columns rather than the row's columns, so the order and the
            // key flags follow GetTableColumns.
            return GetTableColumns(tableName).Select(c => new ColumnValue()
            {
                ColumnName = c.ColumnName,
                Value = rows[0][c.ColumnName],
                IsForeignKey = c.IsForeignKey,
                IsPrimaryKey = c.IsPrimaryKey
            }).ToList();
        }

        /// <summary>
        /// MySQL names every primary key constraint PRIMARY, so that constraint name alone selects
        /// key columns. The cache key is the name as passed, so "customer" and "schema.customer"
        /// are looked up and stored separately.
        /// </summary>
        public override string GetTablePrimaryKeyColumn(string tableName)
        {
            if (!_primaryKeys.ContainsKey(tableName))
            {
                var parts = ParseEntityName(tableName);
                var sql =
                    "SELECT column_name FROM information_schema.key_column_usage " +
                    "WHERE constraint_name = 'PRIMARY' AND table_name = @table AND (@schema = '' OR table_schema = @schema) " +
                    "ORDER BY ordinal_position";

                var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@table", parts[1]), new SqlParameter("@schema", parts[0]));
                // Rows come ordered by ordinal_position, so a composite key (a, b) yields "a". A
                // table without a primary key caches "", which also stops the query from being
                // repeated.
                _primaryKeys[tableName] = ds.Tables[0].AsEnumerable().Select(row => row.Field<string>("column_name")).FirstOrDefault() ?? "";
            }

            return _primaryKeys[tableName];
        }

        /// <summary>
        /// The prefix "kcu." matches rows whose own table is this table, giving the keys this table
        /// holds, ordered by their column name.
        /// </summary>
        public override List<TableForeignKey> GetTableForeignKeyColumns(string tableName)
        {
            if (!_tableFKColumnsCache.ContainsKey(tableName))
            {
                _tableFKColumnsCache[tableName] = GetForeignKeys(tableName, "kcu.", "kcu.column_name");
            }

            return _tableFKColumnsCache[tableName];
        }

        /// <summary>
        /// The prefix "kcu.referenced_" matches rows that point at this table, giving the keys
        /// other tables hold on it, ordered by the referencing table's name.
        /// </summary>
        public override List<TableForeignKey> GetTableReferences(string tableName)
        {
            if (!_tableRefsCache.ContainsKey(tableName))
            {
                _tableRefsCache[tableName] = GetForeignKeys(tableName, "kcu.referenced_", "kcu.table_name");
            }

            return _tableRefsCache[tableName];
        }

        /// <summary>
        /// The parameter text is placed between the parentheses as is; ("customer_orders", "1")
        /// gives CALL customer_orders(1).
        /// </summary>
        public override DataSet ExecuteStoredProc(string sprocName, string paramList)
        {
            string sql = "CALL " + sprocName + "(" + paramList + ")";
            return Connection.GetDataSet(sql, "Table");
        }

        /// <summary>
        /// Foreign key columns whose table (prefix "kcu.") or referenced table (prefix
        /// "kcu.referenced_") is tableName.
        /// </summary>
        private List<TableForeignKey> GetForeignKeys(string tableName, string tablePrefix, string orderBy)
        {
            // The prefix is joined to table_name and table_schema, so "kcu." gives kcu.table_name
            // and "kcu.referenced_" gives kcu.referenced_table_name. The aliases put the
            // referenced side in TableName, ColumnName and TableSchema, and the referencing side
            // in the Fk fields, whichever direction is asked for. Primary key rows have a null
            // referenced_table_name, so the IS NOT NULL test keeps only foreign key rows.
            var parts = ParseEntityName(tableName);
            var sql =
                "SELECT kcu.column_name AS FK_COLUMN_NAME, kcu.table_name AS FK_TABLE_NAME, kcu.table_schema AS FK_TABLE_SCHEMA, " +
                "kcu.referenced_table_schema AS table_schema, kcu.referenced_table_name AS table_name, kcu.referenced_column_name AS column_name " +
                "FROM information_schema.key_column_usage kcu " +
                "WHERE kcu.referenced_table_name IS NOT NULL " +
                "  AND " + tablePrefix + "table_name = @table AND (@schema = '' OR " + tablePrefix + "table_schema = @schema) " +
                "ORDER BY " + orderBy;

            // parts[1] is the table and parts[0] the schema; an empty schema makes the schema test
            // true for every row.
            var ds = Connection.GetDataSet(sql, "Table", new SqlParameter("@table", parts[1]), new SqlParameter("@schema", parts[0]));
            return ds.Tables[0].AsEnumerable().Select(row => new TableForeignKey()
            {
                TableName = row.Field<string>("table_name"),
                ColumnName = row.Field<string>("column_name"),
                TableSchema = row.Field<string>("table_schema"),
                FkTableName = row.Field<string>("FK_TABLE_NAME"),
                FkColumnName = row.Field<string>("FK_COLUMN_NAME"),
                FkTableSchema = row.Field<string>("FK_TABLE_SCHEMA")
            }).ToList();
        }
    }
}
