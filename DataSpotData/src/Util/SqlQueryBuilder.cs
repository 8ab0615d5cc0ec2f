using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataSpot.Data.Entities;

namespace DataSpot.Data.Util
{
	/// <summary>
	/// Builds editable SQL templates in which column names stand in for values and the key test is
	/// "= 0"; the results are text for the user, not statements ready to run.
	/// </summary>
	public static class SqlQueryBuilder
	{
		/// <summary>
		/// Constructs and returns a SQL select query for the specified table.
		/// The intended use of this method is to provide a basis for generating
		/// select queries to load information about an individual table record.
		/// </summary>
		/// <param name="tableName">The name of the table.</param>
        /// <param name="connection">Database connection.</param>
		/// <returns>Table select query.</returns>
		public static string GetTableSelect(string tableName, DatabaseConnection connection)
		{
			StringBuilder sql = new StringBuilder();

			sql.Append("SELECT ");
			
            // Appends the bracketed column list in schema order and returns the same columns, so
            // later steps can reuse them without a second schema query.
            List<TableColumn> columns = GetAndAppendColumns(tableName, connection, sql);

            sql.Append("FROM ").AppendLine(tableName);

            // First throws InvalidOperationException when no column has IsPrimaryKey set; with a
            // composite key only the first key column is used.
            string primaryKey = columns.First(delegate(TableColumn c) { return c.IsPrimaryKey; }).ColumnName;

			// The 0 is a placeholder key value for the user to replace.
			sql.AppendFormat("WHERE [{0}] = 0", primaryKey).AppendLine();

			return sql.ToString();
		}
		
		/// <summary>
		/// Constructs and returns a SQL insert query for the specified table.
		/// The intended use of this method is to provide a basis for generating
		/// insert queries to add new records to a database table.
		/// </summary>
		/// <param name="tableName">The name of the table.</param>
		/// <param name="connection">Database connection.</param>
		/// <returns>Table insert query.</returns>
		public static string GetTableInsert(string tableName, DatabaseConnection connection)
		{
			StringBuilder sql = new StringBuilder();

			// The column list, the VALUES list and the closing parentheses each end with a line
			// break, so every column sits on its own line.
			sql.AppendFormat("INSERT INTO {0} (", tableName).AppendLine();

			List<TableColumn> columns = GetAndAppendColumns(tableName, connection, sql);
			
			sql.AppendLine(")").AppendLine("VALUES (");
			


			bool isFirstColumn = true;
			// Values follow the same column order as the column list so that positions match.
			foreach (TableColumn column in columns)
			{
				if (!isFirstColumn)
				{
					sql.Append(", ");
				}
				else
				{
					isFirstColumn = false;
				}
				
				// Text and date columns get their name wrapped in quotes, e.g. Name becomes
				// 'Name', marking where a quoted literal belongs.
				if (QueryFilterFactory.IsQuotedDatatype(column.DataType))
				{
					sql.AppendFormat("'{0}'", column.ColumnName).AppendLine();
				}
				else
				{
					sql.AppendFormat("{0}", column.ColumnName).AppendLine();
				}
			}
			sql.AppendLine(")");
			return sql.ToString();
		}

		/// <summary>
		/// Constructs and returns a SQL update query for the specified table.
		/// The intended use of this method is to provide a basis for generating
		/// update queries to saving (updating) an individual table record.
		/// </summary>
		/// <param name="tableName">The name of the table.</param>
        /// <param name="connection">Database connection.</param>
		/// <returns>Table update query.</returns>
		public static string GetTableUpdate(string tableName, DatabaseConnection connection)
		{
			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("UPDATE {0} SET", tableName).AppendLine();
			
			// Primary key columns are included in the SET list as well.
			List<TableColumn> columns = connection.SchemaProxy.GetTableColumns(tableName);

			bool isFirstColumn = true;
			foreach (TableColumn column in columns)
			{
				if (!isFirstColumn)
				{
					sql.Append(", ");
				}
				else
				{
					isFirstColumn = false;
				}
				
				// Each SET line pairs a column with a value placeholder, e.g. [Name] = 'Name' or
				// [Id] = Id.
				sql.AppendFormat("[{0}] = ", column.ColumnName);
				
				if (QueryFilterFactory.IsQuotedDatatype(column.DataType))
				{
					sql.AppendFormat("'{0}'", column.ColumnName).AppendLine();
				}
				else
				{
					sql.AppendFormat("{0}", column.ColumnName).AppendLine();
				}
			}
			
			// Throws InvalidOperationException when the table has no primary key column.
			string primaryKey = columns.First(delegate(TableColumn c) { return c.IsPrimaryKey; }).ColumnName;

			sql.AppendFormat("WHERE [{0}] = 0", primaryKey).AppendLine();
			
			return sql.ToString();
		}
		
		/// <summary>
		/// Constructs and returns a SQL delete query for the specified table.
		/// The intended use of this method is to provide a basis for generating
		/// delete queries to delete (remove) an individual table record.
		/// </summary>
		/// <param name="tableName">The name of the table.</param>
		/// <param name="connection">Database connection.</param>
		/// <returns>Table delete query.</returns>
		public static string GetTableDelete(string tableName, DatabaseConnection connection)
		{
			StringBuilder sql = new StringBuilder();

			// The key column comes from the schema proxy itself, so failure on a table without a
			// key depends on that proxy.
			string primaryKey = connection.SchemaProxy.GetTablePrimaryKeyColumn(tableName);

			sql.AppendFormat("DELETE FROM {0} WHERE [{1}] = 0", tableName, primaryKey).AppendLine();

			return sql.ToString();
		}

        /// <summary>
        /// Convenience method to get the set of table columns and append the
        /// list of column names to the specified SQL string builder.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="connection">Database connection.</param>
        /// <param name="sb">String builder.</param>
        /// <returns>Ordered list of table columns.</returns>
        private static List<TableColumn> GetAndAppendColumns(string tableName, DatabaseConnection connection, StringBuilder sb)
        {
            // The columns come back in schema order; an empty list yields an empty column list in
            // the SQL.
            List<TableColumn> columns = connection.SchemaProxy.GetTableColumns(tableName);

            bool isFirstColumn = true;
            foreach (TableColumn column in columns)
            {
                if (!isFirstColumn)
                {
                    sb.Append(", ");
                }
                else
                {
                    isFirstColumn = false;
                }

                // Square brackets are SQL Server identifier quoting; other databases may not
                // accept them.
                sb.AppendFormat("[{0}]", column.ColumnName).AppendLine();
            }

            return columns;
        }
    }
}
