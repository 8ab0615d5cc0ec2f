/*
 * Runs the row query for one table with the current filters, sort and row limit, and binds the
 * result to a grid. Adding or clearing a filter and clicking a header each re-run the whole query
 * through BindGrid. Filters and _sort persist between queries, while the filter column list is
 * filled from the first result only. Double-clicking a foreign key cell opens the referenced
 * record, and any other cell opens this row's record by primary key. Hovering a foreign key cell
 * fetches the referenced row for its tooltip, and QuoteValue is shared with TableRecordView for
 * building filters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataSpot.Data;
using DataSpot.Data.Entities;
using DataSpot.Util;

namespace DataSpot.Controls
{
    /// <summary>
    /// Shows up to Max rows rows of one table under the filters added so far, sorted by the last
    /// clicked column header.
    /// </summary>
    public class TableRowsView : BrowserViewControl
    {
        public const string ViewName = "nodeTableRows";
        /// <summary>
        /// Null until the first header click, then a column name, optionally followed by DESC,
        /// passed to GetTableRows.
        /// </summary>
        private string _sort;

        public TableRowsView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public string TableName { get; set; }

        /// <summary>
        /// May be null, meaning no filters; btnAddFilter_Click creates the list on first use.
        /// </summary>
        public List<ColumnFilter> Filters { get; set; }

        public override string Title
        {
            get { return "Table Rows: " + TableName; }
        }

        public override void RefreshView()
        {
            BindGrid();
        }

        /// <summary>
        /// Gives the value as it is written into a filter: in single quotes, with embedded quotes
        /// doubled, when the vendor quotes values of this column, e.g. O'Neil gives 'O''Neil'.
        /// </summary>
        public static string QuoteValue(IDatabaseSchemaProxy proxy, string tableName, string columnName, string value)
        {
            // Unquoted columns get the text as typed, so 42 stays 42; errors from
            // IsQuotedValueColumn propagate, and both callers here catch and show them.
            return proxy.IsQuotedValueColumn(tableName, columnName) ? "'" + value.Replace("'", "''") + "'" : value;
        }

        private void BindGrid()
        {
            RunQuery(delegate
            {
                int maxRows;
                // Empty or non-numeric text, such as abc, falls back to the preference default.
                if (!int.TryParse(txtMaxRows.Text, out maxRows))
                    maxRows = UserPreferences.Instance.DefaultMaxRows;

                DataTable table = Connection.SchemaProxy.GetTableRows(TableName, maxRows, Filters, _sort).Tables[0];
                // The grid looks up its key columns through these, so they are set before binding.
                gvwRows.DatabaseProxy = Connection.SchemaProxy;
                gvwRows.TableName = TableName;
                gvwRows.DataSource = table;
                // Header clicks re-query with a sort instead of sorting the rows already shown.
                foreach (DataGridViewColumn column in gvwRows.Columns)
                    column.SortMode = DataGridViewColumnSortMode.Programmatic;

                // Filled only on the first bind, so later queries keep the list and its selection.
                if (cboColumn.Items.Count == 0)
                {
                    foreach (DataColumn column in table.Columns)
                        cboColumn.Items.Add(column.ColumnName);
                }
                // E.g. the filters Id = 5 and Name LIKE 'A%' read Id = 5 AND Name LIKE 'A%'.
                lblFilter.Text = Filters == null ? "" : string.Join(" AND ", Filters.Select(f => f.ColumnName + " " + f.Operator + " " + f.FilterValue));
                RowStatusMessage = table.Rows.Count + " rows";
            });
        }

        private void btnAddFilter_Click(object sender, EventArgs e)
        {
            // No column chosen, including before the first bind fills the list: no filter is
            // added.
            if (cboColumn.SelectedItem == null)
                return;
            string column = cboColumn.SelectedItem.ToString();
            string value;
            try
            {
                value = QuoteValue(Connection.SchemaProxy, TableName, column, txtValue.Text);
            }
            catch (Exception ex)
            {
                ShowQueryError(ex);
                return;
            }

            if (Filters == null)
                Filters = new List<ColumnFilter>();
            // cboOperator is a drop-down list with = preselected, so the operator is one of its
            // fixed items; e.g. LIKE with A% on a quoted column adds Name LIKE 'A%'.
            Filters.Add(new ColumnFilter(column, cboOperator.Text, value));
            BindGrid();
        }

        private void btnClearFilter_Click(object sender, EventArgs e)
        {
            // Empties the list in place, so any other holder of the same list sees it empty too.
            if (Filters != null)
                Filters.Clear();
            BindGrid();
        }

        private void gvwRows_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A second click on the same column sorts it descending, a third ascending again.
            string column = gvwRows.Columns[e.ColumnIndex].DataPropertyName;
            // Clicking another column starts ascending on it: Name, then Name DESC, then a click
            // on Price gives Price.
            _sort = _sort == column ? column + " DESC" : column;
            BindGrid();
        }

        private bool IsForeignKeyCell(int col, int row)
        {
            // FormattedDataGridView tags null cells, which point at nothing.
            return gvwRows.IsForeignKeyColumn(col) && gvwRows[col, row].Tag != DBNull.Value;
        }

        private void gvwRows_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Header cells have index -1 and get no tooltip.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !IsForeignKeyCell(e.ColumnIndex, e.RowIndex))
                return;
            try
            {
                TableForeignKey fk = gvwRows.GetFKColumnInfo(e.ColumnIndex);
                string value = gvwRows[e.ColumnIndex, e.RowIndex].Value.ToString();
                // One query per tooltip request, looking up the referenced row by its referenced
                // column and this cell's value; a failure shows the error and leaves no tooltip.
                var values = Connection.SchemaProxy.GetTableRecord(fk.TableSchema + "." + fk.TableName, fk.ColumnName, value);
                e.ToolTipText = ForeignKeyToolTipUtil.GetToolTipText(fk, values);
            }
            catch (Exception ex)
            {
                ShowQueryError(ex);
            }
        }

        private void gvwRows_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            if (IsForeignKeyCell(e.ColumnIndex, e.RowIndex))
            {
                string value = gvwRows[e.ColumnIndex, e.RowIndex].Value.ToString();
                // The target table comes from the grid's own key lookup for this column.
                Browser.NavigateToTableRecord(gvwRows.GetForeignKeyColumnTableName(e.ColumnIndex), value);
                return;
            }

            DataGridViewColumn keyColumn;
            try
            {
                // The name indexer throws on null but returns null for a name no column has, so ??
                // "" turns a missing key column into a null keyColumn.
                keyColumn = gvwRows.Columns[Connection.SchemaProxy.GetTablePrimaryKeyColumn(TableName) ?? ""];
            }
            catch (Exception ex)
            {
                ShowQueryError(ex);
                return;
            }
            // A table without a primary key has no record to open.
            if (keyColumn != null)
                Browser.NavigateToTableRecord(TableName, gvwRows[keyColumn.Index, e.RowIndex].Value.ToString());
        }

        private IContainer components;
        private Label label1;
        private TextBox txtMaxRows;
        private ComboBox cboColumn;
        private ComboBox cboOperator;
        private TextBox txtValue;
        private Button btnAddFilter;
        private Button btnClearFilter;
        private Label lblFilter;
        private TableRowsGridView gvwRows;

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
            label1 = new Label();
            txtMaxRows = new TextBox();
            cboColumn = new ComboBox();
            cboOperator = new ComboBox();
            txtValue = new TextBox();
            btnAddFilter = new Button();
            btnClearFilter = new Button();
            lblFilter = new Label();
            gvwRows = new TableRowsGridView();
            ((ISupportInitialize)gvwRows).BeginInit();
            SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(3, 7);
            label1.Name = "label1";
            label1.Size = new Size(52, 13);
            label1.TabIndex = 0;
            label1.Text = "Max rows";
            // txtMaxRows
            txtMaxRows.Location = new Point(58, 4);
            txtMaxRows.Name = "txtMaxRows";
            txtMaxRows.Size = new Size(45, 20);
            txtMaxRows.TabIndex = 1;
            txtMaxRows.Text = UserPreferences.Instance.DefaultMaxRows.ToString();
            // cboColumn
            cboColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            cboColumn.Location = new Point(112, 4);
            cboColumn.Name = "cboColumn";
            cboColumn.Size = new Size(121, 21);
            cboColumn.TabIndex = 2;
            // cboOperator
            cboOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            cboOperator.Items.AddRange(new object[] { "=", "<>", "<", ">", "<=", ">=", "LIKE" });
            cboOperator.Location = new Point(239, 4);
            cboOperator.Name = "cboOperator";
            cboOperator.Size = new Size(55, 21);
            cboOperator.TabIndex = 3;
            cboOperator.SelectedIndex = 0;
            // txtValue
            txtValue.Location = new Point(300, 4);
            txtValue.Name = "txtValue";
            txtValue.Size = new Size(121, 20);
            txtValue.TabIndex = 4;
            // btnAddFilter
            btnAddFilter.Location = new Point(427, 3);
            btnAddFilter.Name = "btnAddFilter";
            btnAddFilter.Size = new Size(50, 23);
            btnAddFilter.TabIndex = 5;
            btnAddFilter.Text = "Add";
            btnAddFilter.UseVisualStyleBackColor = true;
            btnAddFilter.Click += new EventHandler(btnAddFilter_Click);
            // btnClearFilter
            btnClearFilter.Location = new Point(483, 3);
            btnClearFilter.Name = "btnClearFilter";
            btnClearFilter.Size = new Size(50, 23);
            btnClearFilter.TabIndex = 6;
            btnClearFilter.Text = "Clear";
            btnClearFilter.UseVisualStyleBackColor = true;
            btnClearFilter.Click += new EventHandler(btnClearFilter_Click);
            // lblFilter
            lblFilter.AutoSize = true;
            lblFilter.Location = new Point(3, 32);
            lblFilter.Name = "lblFilter";
            lblFilter.Size = new Size(0, 13);
            lblFilter.TabIndex = 7;
            // gvwRows
            gvwRows.AllowUserToAddRows = false;
            gvwRows.AllowUserToDeleteRows = false;
            gvwRows.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwRows.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwRows.Location = new Point(6, 52);
            gvwRows.Name = "gvwRows";
            gvwRows.ReadOnly = true;
            gvwRows.RowHeadersWidth = 25;
            gvwRows.Size = new Size(530, 189);
            gvwRows.TabIndex = 8;
            gvwRows.CellDoubleClick += new DataGridViewCellEventHandler(gvwRows_CellDoubleClick);
            gvwRows.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(gvwRows_CellToolTipTextNeeded);
            gvwRows.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(gvwRows_ColumnHeaderMouseClick);
            // TableRowsView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(txtMaxRows);
            Controls.Add(cboColumn);
            Controls.Add(cboOperator);
            Controls.Add(txtValue);
            Controls.Add(btnAddFilter);
            Controls.Add(btnClearFilter);
            Controls.Add(lblFilter);
            Controls.Add(gvwRows);
            Name = "TableRowsView";
            Size = new Size(539, 244);
            ((ISupportInitialize)gvwRows).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
