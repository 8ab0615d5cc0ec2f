/*
 * Grid for a table's rows that colors foreign key cells and colors and bolds the primary key
 * column. Key information is fetched lazily through DatabaseProxy for TableName and cached, so
 * both properties must be set before the grid formats cells or answers key queries. Changing the
 * data source clears the caches, so the next lookup reflects the new columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Data;
using DataSpot.Data.Entities;
using DataSpot.Util;
using System.Linq;

namespace DataSpot.Controls
{
	public class TableRowsGridView : FormattedDataGridView
	{
	    protected override void OnDataSourceChanged(EventArgs e)
	    {
	        _primaryKeyColumn = null;
            _fkColumnsData = null;
            _fkColumns = null;
	        base.OnDataSourceChanged(e);

	    }
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
		    // Foreign key styling wins when it applies, so a column that is both kinds of key gets
		    // the primary key style only in cells whose Tag is DBNull.Value.
		    if (IsForeignKeyColumn(e.ColumnIndex) && this[e.ColumnIndex, e.RowIndex].Tag != DBNull.Value)
		    {
                e.CellStyle.ForeColor = UserPreferences.Instance.ForeignKeyColor;
		    }
            else if (IsPrimaryKeyColumn(e.ColumnIndex))
            {
                e.CellStyle.ForeColor = UserPreferences.Instance.PrimaryKeyColor;
                // The bold font is built once from the first primary key cell's font and then
                // reused, and it is not cleared when the data source changes.
                if (primaryKeyColumnFont == null)
                    primaryKeyColumnFont = new Font(e.CellStyle.Font, FontStyle.Bold);
                e.CellStyle.Font = primaryKeyColumnFont;
            }
        }

	    public IDatabaseSchemaProxy DatabaseProxy { get; set; }
        public string TableName { get; set; }
        Font primaryKeyColumnFont;
        List<TableForeignKey> _fkColumnsData;

        public List<TableForeignKey> FKColumnsData
        {
            get
            {
                return _fkColumnsData == null
                           ? (_fkColumnsData = DatabaseProxy.GetTableForeignKeyColumns(TableName))
                           : (_fkColumnsData);
            }
        }

		string _primaryKeyColumn;
		public bool IsPrimaryKeyColumn(int colIdx)
		{
            if (_primaryKeyColumn == null)
                _primaryKeyColumn = DatabaseProxy.GetTablePrimaryKeyColumn(TableName);

            // Columns are matched by header text against the single primary key column name that
            // the proxy returns.
            return _primaryKeyColumn == Columns[colIdx].HeaderText;

		}

		bool [] _fkColumns;
		public bool IsForeignKeyColumn(int colIdx)
		{
            if (_fkColumns == null)
            {
                // The flags are sized to the column count at the first call and indexed by column
                // position, so each header is checked against the foreign key list only once.
                _fkColumns = new bool[Columns.Count];
                for ( int i = 0; i < _fkColumns.Length; i++)
                    _fkColumns[i] = FKColumnsData.Any(x => x.FkColumnName == Columns[i].HeaderText);
 
            }

            return _fkColumns[colIdx];
		}

        public string GetForeignKeyColumnTableName(int idx)
        {
            var colInfo = GetFKColumnInfo(idx);
            // Joins schema and table with a dot, e.g. "dbo" and "Customers" give "dbo.Customers",
            // or returns an empty string when the column has no foreign key entry.
            return colInfo != null ? colInfo.TableSchema + "." + colInfo.TableName : "";
        }

        public TableForeignKey GetFKColumnInfo(int idx)
        {
            var columnName = Columns[idx].HeaderText;
            // If several foreign keys share this column name, only the first is returned; if there
            // is none, the result is null.
            return FKColumnsData.Where(fk => fk.FkColumnName == columnName).FirstOrDefault();
        }
    }
}
