/*
 * Supplies a fixed in-memory sample schema of four tables (Address, Contact, Email and Phone),
 * with their column definitions, their foreign keys to Contact and their row data. Each static
 * property builds its data on the first get, caches it in a static field, and returns that same
 * instance afterwards, so every caller shares one copy and sees any change made to it. TableRows
 * depends on TableColumns: InitDataTable looks up a DataTable's column definitions by the table's
 * name and adds typed DataColumns in that order. Each positional Rows.Add call must therefore list
 * its values in the order the columns are defined in TableColumns.
 */
using System;
using System.Collections.Generic;
using DataSpot.Data.Entities;
using System.Data;

namespace DataSpot.Data.Test
{
    /// <summary>
    /// Only static members are declared, so an instance carries no data of its own.
    /// </summary>
    public class TestDataProvider
    {
        /// <summary>
        /// Backing cache for Tables; it stays null until the first get fills it.
        /// </summary>
        private static List<Table> _tables;
        public static List<Table> Tables
        {
            get
            {
                // Only the first access builds the list; later gets return the same list,
                // including anything callers added or removed.
                if (_tables == null)
                {
                    // Callers enumerating Tables see the entries in insertion order: Address,
                    // Contact, Email, Phone.
                    _tables = new List<Table>();
                    _tables.Add(new Table
                    {
                        TableName = "Address",
                        TableSchema = "dbo"
                    });
                    _tables.Add(new Table
                    {
                        TableName = "Contact",
                        TableSchema = "dbo"
                    });
                    _tables.Add(new Table
                    {
                        TableName = "Email",
                        TableSchema = "dbo"
                    });
                    _tables.Add(new Table
                    {
                        TableName = "Phone",
                        TableSchema = "dbo"
                    });
                }

                return _tables;
            }
        }



        /// <summary>
        /// Backing cache for TableColumns, keyed by table name with the default case-sensitive
        /// string comparer, so a lookup for "address" does not find "Address".
        /// </summary>
        private static Dictionary<string, List<TableColumn>> _tableColumns;
        public static Dictionary<string, List<TableColumn>> TableColumns
        {
            get
            {
                if (_tableColumns == null)
                {
                    _tableColumns = new Dictionary<string, List<TableColumn>>();
                    // The list is stored in the dictionary before it is filled; the dictionary
                    // holds a reference to it, so the Adds that follow still land under "Address".
                    var columns = new List<TableColumn>();
                    _tableColumns.Add("Address", columns);
                    // In each table only the first column sets IsPrimaryKey, and only the
                    // ContactFK columns set IsForeignKey.
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Address",
                        ColumnName = "AddressID",
                        DataType = "int",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = null,
                        IsPrimaryKey = true
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Address",
                        ColumnName = "ContactFK",
                        DataType = "int",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = null,
                        IsForeignKey = true
                    });
                    // Size is given only on varchar columns; the int columns pass null.
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Address",
                        ColumnName = "Line1",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 100
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Address",
                        ColumnName = "Line2",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = true,
                        Size = 100
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Address",
                        ColumnName = "City",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 50
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Address",
                        ColumnName = "State",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 2
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Address",
                        ColumnName = "PostalCode",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 11
                    });
                    // Reassigning the local starts a new list for Contact; the Address list
                    // already stored in the dictionary is unaffected.
                    columns = new List<TableColumn>();
                    _tableColumns.Add("Contact", columns);
                    // Contact has no ContactFK column because it is the table the other three
                    // reference.
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Contact",
                        ColumnName = "ContactID",
                        DataType = "int",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = null,
                        IsPrimaryKey = true
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Contact",
                        ColumnName = "FirstName",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 100
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Contact",
                        ColumnName = "LastName",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = true,
                        Size = 100
                    });
                    columns = new List<TableColumn>();
                    _tableColumns.Add("Email", columns);
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Email",
                        ColumnName = "EmailID",
                        DataType = "int",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = null,
                        IsPrimaryKey = true
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Email",
                        ColumnName = "ContactFK",
                        DataType = "int",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = null,
                        IsForeignKey = true
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Email",
                        ColumnName = "EmailAddress",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 100
                    });
                    columns = new List<TableColumn>();
                    _tableColumns.Add("Phone", columns);
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Phone",
                        ColumnName = "PhoneID",
                        DataType = "int",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = null,
                        IsPrimaryKey = true
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Phone",
                        ColumnName = "ContactFK",
                        DataType = "int",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = null,
                        IsForeignKey = true
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Phone",
                        ColumnName = "AreaCode",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 3
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Phone",
                        ColumnName = "Prefix",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 3
                    });
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Phone",
                        ColumnName = "Suffix",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 4
                    });
                    // IsNullable is not carried into the DataTable: InitDataTable passes only name
                    // and type, so the DataColumn still allows DBNull. That is why the Phone row
                    // can give Extension a DBNull value.
                    columns.Add(new TableColumn
                    {
                        TableSchema = "dbo",
                        TableName = "Phone",
                        ColumnName = "Extension",
                        DataType = "varchar",
                        DefaultValue = null,
                        IsNullable = false,
                        Size = 6
                    });
                }

                return _tableColumns;
            }
        }



        /// <summary>
        /// Each entry pairs the referencing side (the Fk fields) with the referenced table and
        /// column; all three point at Contact.ContactID.
        /// </summary>
        private static List<TableForeignKey> _tableForeignKeys;
        public static List<TableForeignKey> TableForeignKeys
        {
            get
            {
                if (_tableForeignKeys == null)
                {
                    _tableForeignKeys = new List<TableForeignKey>();
                    _tableForeignKeys.Add(new TableForeignKey
                    {
                        FkTableName = "Address",
                        FkColumnName = "ContactFK",
                        FkTableSchema = "dbo",
                        TableName = "Contact",
                        ColumnName = "ContactID",
                        TableSchema = "dbo"
                    });
                    _tableForeignKeys.Add(new TableForeignKey
                    {
                        FkTableName = "Email",
                        FkColumnName = "ContactFK",
                        FkTableSchema = "dbo",
                        TableName = "Contact",
                        ColumnName = "ContactID",
                        TableSchema = "dbo"
                    });
                    _tableForeignKeys.Add(new TableForeignKey
                    {
                        FkTableName = "Phone",
                        FkColumnName = "ContactFK",
                        FkTableSchema = "dbo",
                        TableName = "Contact",
                        ColumnName = "ContactID",
                        TableSchema = "dbo"
                    });
                    
                }

                return _tableForeignKeys;
            }
        }

        /// <summary>
        /// Requires table.TableName to be a key in TableColumns, or the indexer throws
        /// KeyNotFoundException. Calling it twice on the same table throws on the duplicate column
        /// names, so each DataTable must be initialised exactly once.
        /// </summary>
        static void InitDataTable (System.Data.DataTable table)
        {
            foreach (var c in TableColumns[table.TableName])
            {
                Type colType = GetColumnType(c.DataType);
                // Columns are appended in definition order, and that order fixes the value order
                // for every later Rows.Add on this table.
                table.Columns.Add(c.ColumnName, colType);
            }
        }

        /// <summary>
        /// Only "int" maps to Int32; every other string, including "varchar" and null, falls
        /// through to String.
        /// </summary>
        private static Type GetColumnType(string dataType)
        {
            switch (dataType) 
            {
                case "int":
                    return typeof(int);
            }

            return typeof(string);
        }

        /// <summary>
        /// Each table gets its own DataSet containing one DataTable of the same name, stored under
        /// that name.
        /// </summary>
        private static Dictionary<string, System.Data.DataSet> _tableRows;
        public static Dictionary<string, System.Data.DataSet> TableRows
        {
            get
            {
                if (_tableRows == null)
                {
                    _tableRows = new Dictionary<string, System.Data.DataSet>();

                    var ds = new DataSet();
                    _tableRows.Add("Address", ds);

                    DataTable table = ds.Tables.Add("Address");
                    // The columns must exist before Rows.Add; otherwise the positional values have
                    // nothing to bind to and the add throws.
                    InitDataTable(table);
                    // Seven values fill the seven Address columns in order: AddressID 1, ContactFK
                    // 1, Line1, Line2 as DBNull, City, State, PostalCode. The int columns receive
                    // ints and the varchar ones strings.
                    table.Rows.Add(1, 1, "1 Sample Way", DBNull.Value, "Springfield", "MI","49000" );

                    ds = new DataSet();
                    _tableRows.Add("Contact", ds);
                    table = ds.Tables.Add("Contact");
                    InitDataTable(table);

                    // Contact IDs 1 to 4 are the values the ContactFK columns of the other tables
                    // refer to. No DataRelation or constraint links the DataSets, so these links
                    // hold only because the values are written to match.
                    table.Rows.Add(1, "Alex", "Rivera" );
                    table.Rows.Add(2, "Sam", "Porter");
                    table.Rows.Add(3, "Casey", "Morgan");
                    table.Rows.Add(4, "Drew", "Ellis");

                    ds = new DataSet();
                    _tableRows.Add("Email", ds);
                    table = ds.Tables.Add("Email");
                    InitDataTable(table);

                    // The second value is ContactFK. Counting across rows 1 to 6, contacts 1 and 3
                    // each get two addresses (rows 6 and 5 are their extra ones), and contacts 2
                    // and 4 get one each.
                    table.Rows.Add(1, 1, "Alex@Rivera.example");
                    table.Rows.Add(2, 2, "Sam@Porter.example" );
                    table.Rows.Add(3, 3, "Casey@Morgan.example" );
                    table.Rows.Add(4, 4, "Drew@Ellis.example"); 
                    table.Rows.Add(5, 3, "CaseyMorgan@mail.example");
                    table.Rows.Add(6, 1, "alex@samplesoftware.example");

                    ds = new DataSet();
                    _tableRows.Add("Phone", ds);
                    table = ds.Tables.Add("Phone");
                    InitDataTable(table);
                    // Six values for the six Phone columns; this single row belongs to contact 1,
                    // and its Extension is DBNull.
                    table.Rows.Add(1, 1, "111", "222", "3333", DBNull.Value );


                    

                }

                // Returns the cached dictionary, so all callers share and may modify the same
                // DataSets and rows.
                return _tableRows;
            }
        }
        
    }
}
