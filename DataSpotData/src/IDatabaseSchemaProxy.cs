using System;
using System.Collections.Generic;
using System.Data;
using DataSpot.Data.Entities;

namespace DataSpot.Data
{
    /// <summary>
    /// The per-vendor source of schema details, rows and routines that the browsing tool calls.
    /// Table and routine names are passed in as plain strings.
    /// </summary>
    public interface IDatabaseSchemaProxy
    {
        /// <summary>
        /// Gets the DB scheme name.
        /// </summary>
        /// <value>The name.</value>
        String Name { get; }
        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        DatabaseConnection Connection { get; }

        /// <summary>
        /// Turns a raw name into the form this vendor uses for an entity.
        /// </summary>
        string GetEntityName(string name);
        /// <summary>
        /// Gets the tables.
        /// </summary>
        List<Table> GetTables(string filter, bool nameStartsWithFilter);

        /// <summary>
        /// Gets the table columns.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        List<TableColumn> GetTableColumns(string tableName);
        /// <summary>
        /// Gets the table column.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        TableColumn GetTableColumn(string tableName, string columnName);

        /// <summary>
        /// True when values of this column must be quoted when written into a query, for example
        /// text rather than numbers.
        /// </summary>
        bool IsQuotedValueColumn(string tableName, string columnName);

        /// <summary>
        /// Gets the table rows.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="maxRows">The maximum number of rows.</param>
        DataSet GetTableRows(string tableName, int maxRows, List<ColumnFilter> filters, string sort);

        /// <summary>
        /// Gets the table row.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="primaryKey">The primary key.</param>
        List<ColumnValue> GetTableRecord(string tableName, string primaryKey);
        /// <summary>
        /// Finds a record by any column's value rather than by the primary key.
        /// </summary>
        List<ColumnValue> GetTableRecord(string tableName, string columnName, string columnValue);

        /// <summary>
        /// Gets the table primary key column.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        string GetTablePrimaryKeyColumn(string tableName);
        
        /// <summary>
        /// Gets the table foreign key columns.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        List<TableForeignKey> GetTableForeignKeyColumns(string tableName);
        /// <summary>
        /// The reverse of GetTableForeignKeyColumns: the foreign keys in other tables that point at
        /// tableName.
        /// </summary>
        List<TableForeignKey> GetTableReferences(string tableName);

        /// <summary>
        /// Gets the columns.
        /// </summary>
        List<TableColumn> GetColumns(string filter, bool nameStartsWithFilter);

        /// <summary>
        /// Gets the stored procs.
        /// </summary>
        List<Routine> GetStoredProcs(string filter, bool nameStartsWithFilter);
        /// <summary>
        /// Gets the stored proc definition.
        /// </summary>
        /// <param name="sprocName">Name of the sproc.</param>
        string GetStoredProcDefinition(String sprocName);
        /// <summary>
        /// Gets the stored proc parameters
        /// </summary>
        /// <param name="sprocName">Name of the sproc.</param>
        List<RoutineParameter> GetStoredProcParameters(String sprocName);
        /// <summary>
        /// Executes the stored proc.
        /// </summary>
        /// <param name="sprocName">Name of the sproc.</param>
        DataSet ExecuteStoredProc(String sprocName, string paramList);
        /// <summary>
        /// Searches the stored procs.
        /// </summary>
        /// <param name="search">The search.</param>
        List<Routine> SearchStoredProcs(string search);

        #region Scalar functions
        /// <summary>
        /// Gets the functions.
        /// </summary>
        List<Routine> GetFunctions(string filter, bool nameStartsWithFilter);
        /// <summary>
        /// Gets the function definition.
        /// </summary>
        /// <param name="fnName">Name of the function.</param>
        string GetFunctionDefinition(String fnName);
        /// <summary>
        /// Gets the function parameters
        /// </summary>
        /// <param name="fnName">Name of the function.</param>
        List<RoutineParameter> GetFunctionParameters(String fnName);
        /// <summary>
        /// Executes the function.
        /// </summary>
        /// <param name="fnName">Name of the function.</param>
        DataSet ExecuteFunction(String fnName, string paramList);
        /// <summary>
        /// Searches the functions.
        /// </summary>
        /// <param name="search">The search.</param>
        List<Routine> SearchFunctions(string search); 
        #endregion
    }
}
