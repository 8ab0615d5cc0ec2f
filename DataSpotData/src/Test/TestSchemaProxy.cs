using DataSpot.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataSpot.Data.Util;

namespace DataSpot.Data.Test
{
    /// <summary>
    /// Test implementation of the IDatabaseSchemaProxy interface.
    /// The purpose of this class is to expose APIs to obtain information
    /// about the schema and definitions of tables from in-memory
    /// test data.
    /// </summary>
    public class TestSchemaProxy : IDatabaseSchemaProxy
    {
        /// <summary>
        /// The name of the test schema proxy.
        /// </summary>
        public string Name
        {
            get { return "Test"; }
        }
        
        public DatabaseConnection Connection { get; set; }
        
        public string GetEntityName(string name)
        {
            throw new NotImplementedException();
        }
        
        #region Tables

        /// <summary>
        /// Retrieve a list of table names matching the specified filter.
        /// </summary>
        /// <param name="filter">Filter string.</param>
        /// <param name="nameStartsWithFilter">Determine whether the names are required to begin with the filter.</param>
        /// <returns>List of table names matching the filter criteria.</returns>
        public List<Table> GetTables(string filter, bool nameStartsWithFilter)
        {
            // A null or empty filter returns every table.
            if (!string.IsNullOrEmpty(filter))
            {
                if (nameStartsWithFilter)
                {
                    return TestDataProvider.Tables.FindAll(
                        delegate(Table t)
                        {
                            // Names are compared without case; the match is against the table name
                            // only, not the schema.
                            return t.TableName.StartsWith(filter, StringComparison.InvariantCultureIgnoreCase);
                        });
                }
                
                return TestDataProvider.Tables.FindAll(
                    delegate(Table t)
                    {
                        return t.TableName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) >= 0;
                    });
            }

            // This is the shared list itself, so callers that change it change the test data.
            return TestDataProvider.Tables;
        }

        /// <summary>
        /// Obtain a list containing the definitions for all columns belonging to 
        /// the specified table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>List of table columns.</returns>
        public List<TableColumn> GetTableColumns(string tableName)
        {
            // Any schema prefix is stripped before lookup, so "dbo.Orders" and "Orders" find the
            // same entry.
            string name = GetTableName(tableName);
            if (!TestDataProvider.TableColumns.ContainsKey(name))
            {
                // An unknown table yields an empty list instead of an exception.
                return new List<TableColumn>();
            }
            return TestDataProvider.TableColumns[name];
        }
        
        public TableColumn GetTableColumn(string tableName, string columnName)
        {
            string name = GetTableName(tableName);
            
            // Unlike GetTableColumns, an unknown table throws KeyNotFoundException here; the
            // column name match is case-sensitive.
            return TestDataProvider.TableColumns[name].FirstOrDefault(x => x.ColumnName == columnName);
        }
        
        public bool IsQuotedValueColumn(string tableName, string columnName)
        {
            TableColumn column = GetTableColumn(tableName, columnName);
            if (column != null)
            {
                return QueryFilterFactory.IsQuotedDatatype(column.DataType);
            }
            
            // Reached when the table exists but has no column of that name.
            throw new ApplicationException("Could not get column info for table: " + tableName + "; column: " + columnName);
        }
        
        /// <summary>
        /// Obtain a DataSet containing the table's rows.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="maxRows">Maximum number of rows to include.</param>
        /// <param name="filters">List of filters.</param>
        /// <param name="sort">Sort string.</param>
        /// <returns>DataSet containing the table's rows.</returns>
        public DataSet GetTableRows(string tableName, int maxRows, List<ColumnFilter> filters, string sort)
        {
            DataSet ds;
            
            string name = GetTableName(tableName);
            if (TestDataProvider.TableRows.ContainsKey(name))
            {
                DataSet testSource = TestDataProvider.TableRows[name];
                
                // The joined filter text goes to DataTable.Select, so it must follow DataColumn
                // expression syntax; no filters select every row. The rows are sorted before
                // maxRows takes the first of them.
                string filterQuery = filters == null || filters.Count == 0 ? "" : QueryFilterFactory.ToQueryString(filters);
                var rows = testSource.Tables[0].Select(filterQuery, sort).AsEnumerable();

                ds = new DataSet();
                ds.Tables.Add(name);

                // Only column names and types are copied to the new table, so keys and constraints
                // of the source are not carried over.
                foreach(DataColumn dc in testSource.Tables[0].Columns)
                {
                    ds.Tables[0].Columns.Add(new DataColumn(dc.ColumnName, dc.DataType));
                }
                
                foreach(DataRow row in rows.Take(maxRows))
                {
                    // ImportRow copies the row, so the stored test data is not changed by edits to
                    // the result.
                    ds.Tables[0].ImportRow(row);
                }
            }
            else
            {
                ds = new DataSet();
                // An unknown table gives one empty table with no columns, so Tables[0] exists for
                // the sort step.
                ds.Tables.Add(name);
            }

            if (!string.IsNullOrEmpty(sort))
            {
                // The default view, which a bound grid shows, takes the sort as well.
                ds.Tables[0].DefaultView.Sort = sort;
            }

            return ds;
        }

        /// <summary>
        /// Retrieves a table record as a set of key-value pairs. This is
        /// intended to facilitate updating and inserting new table records.
        /// 
        /// This method determines the primary key of the specified table,
        /// then just refers to the overloaded method to actually retrieve
        /// the record.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="primaryKey">Value of the table's primary key.</param>
        /// <returns>Key-value pairs of the columns in the record.</returns>
        public List<ColumnValue> GetTableRecord(string tableName, string primaryKey)
        {
            string columnName = GetTablePrimaryKeyColumn(tableName);
            return GetTableRecord(tableName, columnName, primaryKey);
        }
        
        /// <summary>
        /// Retrieves a table record as a set of key-value pairs. This is
        /// intended to facilitate updating and inserting new table records.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="columnName">Name of the column to match.</param>
        /// <param name="columnValue">Value of the column to match.</param>
        /// <returns>Key-value pairs of the columns in the record.</returns>
        public List<ColumnValue> GetTableRecord(string tableName, string columnName, string columnValue)
        {
            List<ColumnValue> values = new List<ColumnValue>();

            string name = GetTableName(tableName);

            // Values are compared as text through ToString, so a numeric key 5 matches "5"; the
            // first matching row wins. An unknown table throws KeyNotFoundException.
            DataRow row = TestDataProvider.TableRows[name].Tables[0].AsEnumerable()
                .Where(r => r[columnName].ToString() == columnValue).FirstOrDefault();
                
            // No matching row gives an empty list.
            if (row != null)
            {
                List<TableColumn> columns = GetTableColumns(tableName);

                foreach (TableColumn column in columns)
                {
                    // Values keep their stored types; only the lookup was done on text.
                    values.Add(new ColumnValue() { ColumnName = column.ColumnName, Value = row[column.ColumnName], IsForeignKey = column.IsForeignKey, IsPrimaryKey = column.IsPrimaryKey });
                }
            }

            return values;
        }
        
        /// <summary>
        /// Get the name of the column where IsPrimaryKey == true.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>Primary key column name.</returns>
        public string GetTablePrimaryKeyColumn(string tableName)
        {
            string name = GetTableName(tableName);
            
            // A table without a key column makes FirstOrDefault return null and the ColumnName
            // access throw NullReferenceException.
            return TestDataProvider.TableColumns[name].Where(x => x.IsPrimaryKey).FirstOrDefault().ColumnName;
        }
        
        /// <summary>
        /// Get the foreign key columns for the table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>List of foreign key constraint column information.</returns>
        public List<TableForeignKey> GetTableForeignKeyColumns(string tableName)
        {
            string name = GetTableName(tableName);

            // Matches on FkTableName, the opposite side from GetTableReferences, which matches
            // TableName.
            return TestDataProvider.TableForeignKeys.FindAll(
                delegate(TableForeignKey tc)
                {
                    return tc.FkTableName == name;
                }
            );
        }

        /// <summary>
        /// Get the foreign key references for the table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>List of foreign key constraint references.</returns>
        public List<TableForeignKey> GetTableReferences(string tableName)
        {
            string name = GetTableName(tableName);

            return TestDataProvider.TableForeignKeys.FindAll(
                delegate(TableForeignKey tc)
                {
                    return tc.TableName == name;
                }
            );
        }

        /// <summary>
        /// Retrieve a list of column names matching the specified filter.
        /// </summary>
        /// <param name="filter">Filter string.</param>
        /// <param name="nameStartsWithFilter">Determine whether the names are required to begin with the filter.</param>
        /// <returns>List of table column names matching the filter criteria.</returns>
        public List<TableColumn> GetColumns(string filter, bool nameStartsWithFilter)
        {
            List<TableColumn> columns = new List<TableColumn>();
            
            // Columns of every table are searched, in dictionary key order.
            foreach (string key in TestDataProvider.TableColumns.Keys)
            {
                if (nameStartsWithFilter)
                {
                    // A null filter makes StartsWith and IndexOf throw ArgumentNullException,
                    // unlike GetTables, which returns everything.
                    columns.AddRange(TestDataProvider.TableColumns[key].Where(x => x.ColumnName.StartsWith(filter, StringComparison.InvariantCultureIgnoreCase)).ToList());
                }
                else
                {
                    columns.AddRange(TestDataProvider.TableColumns[key].Where(x => x.ColumnName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList());
                }
            }
            
            return columns;
        }

        #endregion //Tables
        
        #region StoredProcs
        /// <summary>
        /// Retrieve a list of stored proc names matching the specified filter.
        /// </summary>
        /// <param name="filter">Filter string.</param>
        /// <param name="nameStartsWithFilter">Determine whether the names are required to begin with the filter.</param>
        /// <returns>List of stored procs matching the filter criteria; always empty here.</returns>
        public List<Routine> GetStoredProcs(string filter, bool nameStartsWithFilter)
        {
            // The test data has no routines, so list lookups return empty lists.
            return new List<Routine>();
        }

        /// <summary>
        /// Get the definition of the specified stored proc.
        /// </summary>
        /// <param name="sprocName">Stored proc name.</param>
        /// <returns>The sp definition.</returns>
        public string GetStoredProcDefinition(string sprocName)
        {
        	throw new NotImplementedException();
        }
        
        /// <summary>
        /// Get the parameters for the specified stored proc.
        /// </summary>
        /// <param name="sprocName">Stored proc name.</param>
        /// <returns>List of the Routine sp's parameters.</returns>
        public List<RoutineParameter> GetStoredProcParameters(string sprocName)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
		/// Execute a Routine sp and return the results.
        /// </summary>
        /// <param name="sprocName">Stored proc name.</param>
        /// <param name="paramList">String of comma-delimited parameters used to execute the sp.</param>
		/// <returns>Routine sp results.</returns>
        public DataSet ExecuteStoredProc(string sprocName, string paramList)
        {
        	throw new NotImplementedException();
        }
        
        /// <summary>
        /// Search stored procs for objects containing the specified value.
        /// </summary>
        /// <param name="search">Search value.</param>
        /// <returns>List of stored procs containing the search string; always empty here.</returns>
        public List<Routine> SearchStoredProcs(string search)
        {
            return new List<Routine>();
        }
        #endregion //StoredProcs
        
        #region Functions
        /// <summary>
        /// Retrieve a list of function names matching the specified filter.
        /// </summary>
        /// <param name="filter">Filter string.</param>
        /// <param name="nameStartsWithFilter">Determine whether the names are required to begin with the filter.</param>
        /// <returns>List of functions matching the filter criteria; always empty here.</returns>
        public List<Routine> GetFunctions(string filter, bool nameStartsWithFilter)
        {
            return new List<Routine>();
        }
        
        /// <summary>
        /// Get the definition of the specified function.
        /// </summary>
        /// <param name="fnName">Function name.</param>
        /// <returns>The function definition.</returns>
        public string GetFunctionDefinition(string fnName)
        {
        	throw new NotImplementedException();
        }
        
        /// <summary>
        /// Get the parameters for the specified function.
        /// </summary>
        /// <param name="fnName">Function name.</param>
        /// <returns>List of the function's parameters.</returns>
        public List<RoutineParameter> GetFunctionParameters(string fnName)
        {
        	throw new NotImplementedException();
        }
        
        /// <summary>
		/// Execute a function and return the results.
        /// </summary>
        /// <param name="fnName">Function name.</param>
        /// <param name="paramList">String of comma-delimited parameters used to execute the function.</param>
		/// <returns>Function results.</returns>
        public DataSet ExecuteFunction(string fnName, string paramList)
        {
        	throw new NotImplementedException();
        }
        
        /// <summary>
        /// Search functions for objects containing the specified value.
        /// </summary>
        /// <param name="search">Search value.</param>
        /// <returns>List of functions containing the search string; always empty here.</returns>
        public List<Routine> SearchFunctions(string search)
        {
            return new List<Routine>();
        }
        #endregion //Functions
        
        private static string GetTableName(string tableName)
        {
            // Keeps everything after the first dot, e.g. "dbo.Orders" gives "Orders"; a name
            // without a dot is returned whole because IndexOf gives -1.
            return tableName.Substring(tableName.IndexOf('.') + 1);
        }
    }
}
