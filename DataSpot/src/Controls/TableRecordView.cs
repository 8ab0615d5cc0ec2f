/*
 * Loads one record by its primary key as column and value pairs into a read-only grid, and lists
 * the foreign keys of other tables that point at this table. RefreshView fills _values, which both
 * handlers read later. Choosing a reference opens the referencing table's rows, filtered on this
 * record's matching value. Double-clicking a value in a foreign key column opens the referenced
 * record. Both go through Browser, and query errors are shown with ShowQueryError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataSpot.Data.Entities;

namespace DataSpot.Controls
{
    /// <summary>
    /// Shows one record of a table as column and value pairs, with the foreign keys of other
    /// tables that reference it.
    /// </summary>
    public class TableRecordView : BrowserViewControl
    {
        public const string ViewName = "nodeTableRecord";
        /// <summary>
        /// Holds the pairs bound to the grid; until RefreshView has run it is empty, so choosing a
        /// reference finds no value and does nothing.
        /// </summary>
        private List<ColumnValue> _values = new List<ColumnValue>();

        public TableRecordView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public string TableName { get; set; }

        public string PrimaryKey { get; set; }

        public override string Title
        {
            get { return "Table Record: " + TableName; }
        }

        public override void RefreshView()
        {
            RunQuery(delegate
            {
                _values = Connection.SchemaProxy.GetTableRecord(TableName, PrimaryKey);
                gvwRecord.DataSource = _values;

                // Cleared first so each refresh rebuilds the list instead of appending to it.
                cboReferences.Items.Clear();
                cboReferences.Items.Add("Referenced by...");
                foreach (TableForeignKey fk in Connection.SchemaProxy.GetTableReferences(TableName))
                    cboReferences.Items.Add(fk);
                // Clear leaves no selection, so this raises SelectedIndexChanged; the handler sees
                // the prompt string and returns.
                cboReferences.SelectedIndex = 0;
            });
        }

        private void cboReferences_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The first item is the prompt string.
            var fk = cboReferences.SelectedItem as TableForeignKey;
            if (fk == null)
                return;
            // fk.ColumnName is the column of this table that the other table refers to; if no pair
            // has that name, FirstOrDefault gives null and nothing happens.
            object value = _values.Where(v => v.ColumnName == fk.ColumnName).Select(v => v.Value).FirstOrDefault();
            if (value == null || value == DBNull.Value)
                return;

            string fkTable = fk.FkTableSchema + "." + fk.FkTableName;
            string filterValue;
            try
            {
                // Quoting follows the referencing column, since the value goes into a filter on
                // that table.
                filterValue = TableRowsView.QuoteValue(Connection.SchemaProxy, fkTable, fk.FkColumnName, value.ToString());
            }
            catch (Exception ex)
            {
                ShowQueryError(ex);
                return;
            }
            // Back in this view, the prompt shows again and any reference can be chosen anew.
            cboReferences.SelectedIndex = 0;
            Browser.NavigateToTableRows(fkTable, new List<ColumnFilter> { new ColumnFilter(fk.FkColumnName, "=", filterValue) });
        }

        private void gvwRecord_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // The grid is bound to _values, so each row's item is one ColumnValue.
            var value = (ColumnValue)gvwRecord.Rows[e.RowIndex].DataBoundItem;
            if (value.Value == null || value.Value == DBNull.Value)
                return;

            TableForeignKey fk;
            try
            {
                // Searches this table's own foreign keys for one whose column is the clicked row's
                // column; any other column yields null and the click does nothing.
                fk = Connection.SchemaProxy.GetTableForeignKeyColumns(TableName).FirstOrDefault(x => x.FkColumnName == value.ColumnName);
            }
            catch (Exception ex)
            {
                ShowQueryError(ex);
                return;
            }
            if (fk != null)
                Browser.NavigateToTableRecord(fk.TableSchema + "." + fk.TableName, value.Value.ToString());
        }

        private IContainer components;
        private TableColumnComboBox cboReferences;
        private TableColumnsGridView gvwRecord;
        private DataGridViewTextBoxColumn colColumnName;
        private DataGridViewTextBoxColumn colValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            cboReferences = new TableColumnComboBox();
            gvwRecord = new TableColumnsGridView();
            colColumnName = new DataGridViewTextBoxColumn();
            colValue = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)gvwRecord).BeginInit();
            SuspendLayout();
            // cboReferences
            cboReferences.DropDownStyle = ComboBoxStyle.DropDownList;
            cboReferences.Location = new Point(6, 4);
            cboReferences.Name = "cboReferences";
            cboReferences.Size = new Size(250, 21);
            cboReferences.TabIndex = 0;
            cboReferences.SelectedIndexChanged += new EventHandler(cboReferences_SelectedIndexChanged);
            // gvwRecord
            gvwRecord.AllowUserToAddRows = false;
            gvwRecord.AllowUserToDeleteRows = false;
            gvwRecord.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwRecord.AutoGenerateColumns = false;
            gvwRecord.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwRecord.Columns.AddRange(new DataGridViewColumn[] { colColumnName, colValue });
            gvwRecord.Location = new Point(6, 31);
            gvwRecord.Name = "gvwRecord";
            gvwRecord.ReadOnly = true;
            gvwRecord.RowHeadersWidth = 25;
            gvwRecord.Size = new Size(420, 210);
            gvwRecord.TabIndex = 1;
            gvwRecord.CellDoubleClick += new DataGridViewCellEventHandler(gvwRecord_CellDoubleClick);
            // colColumnName
            colColumnName.DataPropertyName = "ColumnName";
            colColumnName.HeaderText = "Column";
            colColumnName.Name = "colColumnName";
            colColumnName.ReadOnly = true;
            colColumnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colValue
            colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colValue.DataPropertyName = "Value";
            colValue.HeaderText = "Value";
            colValue.Name = "colValue";
            colValue.ReadOnly = true;
            colValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            // TableRecordView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cboReferences);
            Controls.Add(gvwRecord);
            Name = "TableRecordView";
            Size = new Size(429, 244);
            ((ISupportInitialize)gvwRecord).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
