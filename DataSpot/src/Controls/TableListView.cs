/*
 * Fills a grid of schema and table name from the schema proxy, passing the filter text and the
 * starts-with checkbox state to GetTables. Typing rebinds through BindWhenTypingPauses, and the
 * checkbox rebinds straight away. Show All empties the filter and sets _showAll so that an empty
 * filter still queries. Double-click, Enter and the context menu all turn a grid row into a
 * qualified name through GetTableName. That name then goes to the browser to open the table's rows
 * or columns, or to the SQL editor with a generated script.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Data;
using DataSpot.Data.Util;

namespace DataSpot.Controls
{
    /// <summary>
    /// Lists tables matching the filter box. Nothing is queried until there is filter text or
    /// Show All is used.
    /// </summary>
    public class TableListView : BrowserViewControl
    {
        public const string ViewName = "nodeTableList";
        /// <summary>
        /// Lets an empty filter still query. Show All sets it and only the FilterText setter clears
        /// it, so after Show All, typing "Ord" and deleting it lists every table again.
        /// </summary>
        private bool _showAll;

        public TableListView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return "Table List"; }
        }

        public override void RefreshView()
        {
            BindGrid();
        }

        public string FilterText
        {
            get { return txtFilter.Text; }
            set
            {
                txtFilter.Text = value;
                // Setting the filter from outside returns the view to filter-only mode, where an
                // empty value queries nothing.
                _showAll = false;
            }
        }

        private void BindGrid()
        {
            // Without filter text, the query runs only after Show All; otherwise the grid keeps
            // its last contents.
            if (txtFilter.Text != "" || _showAll)
            {
                RunQuery(delegate
                {
                    var tables = Connection.SchemaProxy.GetTables(txtFilter.Text, cbStartsWith.Checked);
                    gvwTables.DataSource = tables;
                    RowStatusMessage = tables.Count + " tables";
                });
            }
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // BindGrid is passed as a callback rather than called here, so the rebind timing is
            // left to the base class.
            BindWhenTypingPauses(txtFilter, BindGrid);
        }

        private void btnShowAll_Click(object sender, EventArgs e)
        {
            // Setting txtFilter directly does not reset _showAll, unlike the FilterText setter.
            txtFilter.Text = "";
            // Set after the box is emptied, so the immediate RefreshView below sees an empty
            // filter with _showAll true and lists all tables.
            _showAll = true;
            RefreshView();
        }

        private void cbStartsWith_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling reruns the query at once, still subject to the same gate in BindGrid.
            RefreshView();
        }

        private void gvwTables_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row, which has no table name.
            if (e.RowIndex < 0)
                return;
            Browser.NavigateToTableRows(GetTableName(e.RowIndex));
        }

        private void gvwTables_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts only when something is selected; the row comes from the grid's
            // SelectedRow.
            if ((e.KeyCode == Keys.Return) && (gvwTables.SelectedCells.Count > 0))
            {
                Browser.NavigateToTableRows(GetTableName(gvwTables.SelectedRow));
            }
        }

        private string GetTableName(int row)
        {
            // Column 0 is the schema and column 1 the name, as set up in InitializeComponent.
            string schema = Convert.ToString(gvwTables[0, row].Value);
            // The schema goes through Convert.ToString, so a null value becomes an empty string
            // and takes the bare-name branch below.
            string name = gvwTables[1, row].Value.ToString();

            // For example, "dbo" and "Orders" give "dbo.Orders". An empty schema gives just the
            // name.
            return string.IsNullOrEmpty(schema) ? name : schema + "." + name;
        }

        private void gvwTables_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click selects only the cell under the pointer, so the context menu items act
            // on that row through SelectedRow; header cells, with index -1, are ignored.
            if (e.Button == MouseButtons.Right && e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                gvwTables.ClearSelection();
                gvwTables[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }

        private void miColumns_Click(object sender, EventArgs e)
        {
            // With nothing selected, the menu item does nothing.
            if (gvwTables.SelectedCells.Count > 0)
            {
                Browser.NavigateToTableColumns(GetTableName(gvwTables.SelectedRow));
            }
        }

        private void miRows_Click(object sender, EventArgs e)
        {
            if (gvwTables.SelectedCells.Count > 0)
            {
                Browser.NavigateToTableRows(GetTableName(gvwTables.SelectedRow));
            }
        }

        private void miScriptSelect_Click(object sender, EventArgs e)
        {
            // Each script item passes a different SqlQueryBuilder method to the one shared helper.
            ScriptSelectedTable(SqlQueryBuilder.GetTableSelect);
        }

        private void miScriptInsert_Click(object sender, EventArgs e)
        {
            ScriptSelectedTable(SqlQueryBuilder.GetTableInsert);
        }

        private void miScriptUpdate_Click(object sender, EventArgs e)
        {
            ScriptSelectedTable(SqlQueryBuilder.GetTableUpdate);
        }

        private void miScriptDelete_Click(object sender, EventArgs e)
        {
            ScriptSelectedTable(SqlQueryBuilder.GetTableDelete);
        }

        /// <summary>
        /// Opens the SQL editor with the script that builder writes for the selected table.
        /// </summary>
        private void ScriptSelectedTable(Func<string, DatabaseConnection, string> builder)
        {
            if (gvwTables.SelectedCells.Count > 0)
            {
                // An exception from the builder or from navigation is shown with ShowQueryError
                // instead of leaving the click handler.
                try
                {
                    Browser.NavigateToSqlEditor(builder(GetTableName(gvwTables.SelectedRow), Connection));
                }
                catch (Exception ex)
                {
                    ShowQueryError(ex);
                }
            }
        }

        private IContainer components;
        private TextBox txtFilter;
        private Label label1;
        private FormattedDataGridView gvwTables;
        private ContextMenuStrip cmsView;
        private ToolStripMenuItem miColumns;
        private ToolStripMenuItem miRows;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miScriptSelect;
        private ToolStripMenuItem miScriptInsert;
        private ToolStripMenuItem miScriptUpdate;
        private ToolStripMenuItem miScriptDelete;
        private Button btnShowAll;
        private CheckBox cbStartsWith;
        private DataGridViewTextBoxColumn Schema;
        private DataGridViewTextBoxColumn colName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The columns are added Schema first, then colName, which is the order GetTableName relies
        /// on; cbStartsWith starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            txtFilter = new TextBox();
            label1 = new Label();
            gvwTables = new FormattedDataGridView();
            Schema = new DataGridViewTextBoxColumn();
            colName = new DataGridViewTextBoxColumn();
            cmsView = new ContextMenuStrip(components);
            miColumns = new ToolStripMenuItem();
            miRows = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            miScriptSelect = new ToolStripMenuItem();
            miScriptInsert = new ToolStripMenuItem();
            miScriptUpdate = new ToolStripMenuItem();
            miScriptDelete = new ToolStripMenuItem();
            btnShowAll = new Button();
            cbStartsWith = new CheckBox();
            ((ISupportInitialize)gvwTables).BeginInit();
            cmsView.SuspendLayout();
            SuspendLayout();
            // txtFilter
            txtFilter.Location = new Point(39, 4);
            txtFilter.Name = "txtFilter";
            txtFilter.Size = new Size(221, 20);
            txtFilter.TabIndex = 2;
            txtFilter.TextChanged += new EventHandler(txtFilter_TextChanged);
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(3, 7);
            label1.Name = "label1";
            label1.Size = new Size(29, 13);
            label1.TabIndex = 4;
            label1.Text = "Filter";
            // gvwTables
            gvwTables.AllowUserToAddRows = false;
            gvwTables.AllowUserToDeleteRows = false;
            gvwTables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwTables.AutoGenerateColumns = false;
            gvwTables.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwTables.Columns.AddRange(new DataGridViewColumn[] { Schema, colName });
            gvwTables.ContextMenuStrip = cmsView;
            gvwTables.Location = new Point(6, 58);
            gvwTables.Name = "gvwTables";
            gvwTables.ReadOnly = true;
            gvwTables.RowHeadersWidth = 25;
            gvwTables.Size = new Size(420, 183);
            gvwTables.TabIndex = 3;
            gvwTables.CellDoubleClick += new DataGridViewCellEventHandler(gvwTables_CellDoubleClick);
            gvwTables.CellMouseDown += new DataGridViewCellMouseEventHandler(gvwTables_CellMouseDown);
            gvwTables.KeyDown += new KeyEventHandler(gvwTables_KeyDown);
            // Schema
            Schema.DataPropertyName = "TableSchema";
            Schema.HeaderText = "Schema";
            Schema.Name = "Schema";
            Schema.ReadOnly = true;
            Schema.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colName
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colName.DataPropertyName = "TableName";
            colName.HeaderText = "Name";
            colName.Name = "colName";
            colName.ReadOnly = true;
            colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // cmsView
            cmsView.Items.AddRange(new ToolStripItem[] { miColumns, miRows, toolStripSeparator1, miScriptSelect, miScriptInsert, miScriptUpdate, miScriptDelete });
            cmsView.Name = "cmsView";
            cmsView.Size = new Size(151, 142);
            // miColumns
            miColumns.Name = "miColumns";
            miColumns.Size = new Size(150, 22);
            miColumns.Text = "Columns";
            miColumns.Click += new EventHandler(miColumns_Click);
            // miRows
            miRows.Name = "miRows";
            miRows.Size = new Size(150, 22);
            miRows.Text = "Rows";
            miRows.Click += new EventHandler(miRows_Click);
            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(147, 6);
            // miScriptSelect
            miScriptSelect.Name = "miScriptSelect";
            miScriptSelect.Size = new Size(150, 22);
            miScriptSelect.Text = "Script SELECT";
            miScriptSelect.Click += new EventHandler(miScriptSelect_Click);
            // miScriptInsert
            miScriptInsert.Name = "miScriptInsert";
            miScriptInsert.Size = new Size(150, 22);
            miScriptInsert.Text = "Script INSERT";
            miScriptInsert.Click += new EventHandler(miScriptInsert_Click);
            // miScriptUpdate
            miScriptUpdate.Name = "miScriptUpdate";
            miScriptUpdate.Size = new Size(150, 22);
            miScriptUpdate.Text = "Script UPDATE";
            miScriptUpdate.Click += new EventHandler(miScriptUpdate_Click);
            // miScriptDelete
            miScriptDelete.Name = "miScriptDelete";
            miScriptDelete.Size = new Size(150, 22);
            miScriptDelete.Text = "Script DELETE";
            miScriptDelete.Click += new EventHandler(miScriptDelete_Click);
            // btnShowAll
            btnShowAll.Location = new Point(39, 30);
            btnShowAll.Name = "btnShowAll";
            btnShowAll.Size = new Size(75, 23);
            btnShowAll.TabIndex = 5;
            btnShowAll.Text = "Show All";
            btnShowAll.UseVisualStyleBackColor = true;
            btnShowAll.Click += new EventHandler(btnShowAll_Click);
            // cbStartsWith
            cbStartsWith.AutoSize = true;
            cbStartsWith.Checked = true;
            cbStartsWith.CheckState = CheckState.Checked;
            cbStartsWith.Location = new Point(267, 6);
            cbStartsWith.Name = "cbStartsWith";
            cbStartsWith.Size = new Size(73, 17);
            cbStartsWith.TabIndex = 6;
            cbStartsWith.Text = "starts with";
            cbStartsWith.UseVisualStyleBackColor = true;
            cbStartsWith.CheckedChanged += new EventHandler(cbStartsWith_CheckedChanged);
            // TableListView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cbStartsWith);
            Controls.Add(txtFilter);
            Controls.Add(btnShowAll);
            Controls.Add(gvwTables);
            Controls.Add(label1);
            Name = "TableListView";
            Size = new Size(429, 244);
            ((ISupportInitialize)gvwTables).EndInit();
            cmsView.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
