/*
 * Lists the columns of all tables whose column name matches the filter box, as a prefix when
 * "starts with" is checked, through Connection.SchemaProxy.GetColumns. Typing rebinds after a
 * pause, and toggling the check box rebinds at once. Double-clicking a row opens the Columns view
 * for its table, qualified by its schema when it has one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataSpot.Controls
{
    /// <summary>
    /// Finds columns of every table by name. Nothing is queried while the filter box is empty.
    /// </summary>
    public class FindColumnView : BrowserViewControl
    {
        /// <summary>
        /// This matches the Name of the Find Column node in the browser tree.
        /// </summary>
        public const string ViewName = "nodeTableFindColumn";

        public FindColumnView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return "Find Column"; }
        }

        public override void RefreshView()
        {
            BindGrid();
        }

        private void BindGrid()
        {
            // With no filter text nothing is queried and the grid keeps its previous rows.
            if (txtFilter.Text != "")
            {
                RunQuery(delegate
                {
                    var columns = Connection.SchemaProxy.GetColumns(txtFilter.Text, cbStartsWith.Checked);
                    gvwColumns.DataSource = columns;
                    // For example, 12 matches show "12 columns" in the row status.
                    RowStatusMessage = columns.Count + " columns";
                });
            }
        }

        /// <summary>
        /// Each keystroke restarts the shared timer, so BindGrid runs once the text stops changing.
        /// </summary>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            BindWhenTypingPauses(txtFilter, BindGrid);
        }

        /// <summary>
        /// Rebinds at once, with the same empty-filter rule as typing.
        /// </summary>
        private void cbStartsWith_CheckedChanged(object sender, EventArgs e)
        {
            RefreshView();
        }

        private void gvwColumns_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on the header row arrives with row index -1.
            if (e.RowIndex < 0)
                return;

            // Column 0 is the schema and column 1 the table, as set up in InitializeComponent.
            string schema = Convert.ToString(gvwColumns[0, e.RowIndex].Value);
            // Convert.ToString turns a null or DBNull schema into "". Schema "dbo" with table
            // "Orders" gives "dbo.Orders", and an empty schema gives "Orders".
            string table = gvwColumns[1, e.RowIndex].Value.ToString();
            Browser.NavigateToTableColumns(string.IsNullOrEmpty(schema) ? table : schema + "." + table);
        }

        private IContainer components;
        private TextBox txtFilter;
        private Label label1;
        private CheckBox cbStartsWith;
        private FormattedDataGridView gvwColumns;
        private DataGridViewTextBoxColumn colSchema;
        private DataGridViewTextBoxColumn colTable;
        private DataGridViewTextBoxColumn colColumn;
        private DataGridViewTextBoxColumn colType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are bound by DataPropertyName with AutoGenerateColumns off. Checked is set
        /// before CheckedChanged is attached, so building the view queries nothing.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            txtFilter = new TextBox();
            label1 = new Label();
            cbStartsWith = new CheckBox();
            gvwColumns = new FormattedDataGridView();
            colSchema = new DataGridViewTextBoxColumn();
            colTable = new DataGridViewTextBoxColumn();
            colColumn = new DataGridViewTextBoxColumn();
            colType = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)gvwColumns).BeginInit();
            SuspendLayout();
            // txtFilter
            txtFilter.Location = new Point(51, 4);
            txtFilter.Name = "txtFilter";
            txtFilter.Size = new Size(209, 20);
            txtFilter.TabIndex = 1;
            txtFilter.TextChanged += new EventHandler(txtFilter_TextChanged);
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(3, 7);
            label1.Name = "label1";
            label1.Size = new Size(42, 13);
            label1.TabIndex = 0;
            label1.Text = "Column";
            // cbStartsWith
            cbStartsWith.AutoSize = true;
            cbStartsWith.Checked = true;
            cbStartsWith.CheckState = CheckState.Checked;
            cbStartsWith.Location = new Point(267, 6);
            cbStartsWith.Name = "cbStartsWith";
            cbStartsWith.Size = new Size(73, 17);
            cbStartsWith.TabIndex = 2;
            cbStartsWith.Text = "starts with";
            cbStartsWith.UseVisualStyleBackColor = true;
            cbStartsWith.CheckedChanged += new EventHandler(cbStartsWith_CheckedChanged);
            // gvwColumns
            gvwColumns.AllowUserToAddRows = false;
            gvwColumns.AllowUserToDeleteRows = false;
            gvwColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwColumns.AutoGenerateColumns = false;
            gvwColumns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwColumns.Columns.AddRange(new DataGridViewColumn[] { colSchema, colTable, colColumn, colType });
            gvwColumns.Location = new Point(6, 30);
            gvwColumns.Name = "gvwColumns";
            gvwColumns.ReadOnly = true;
            gvwColumns.RowHeadersWidth = 25;
            gvwColumns.Size = new Size(420, 211);
            gvwColumns.TabIndex = 3;
            gvwColumns.CellDoubleClick += new DataGridViewCellEventHandler(gvwColumns_CellDoubleClick);
            // colSchema
            colSchema.DataPropertyName = "TableSchema";
            colSchema.HeaderText = "Schema";
            colSchema.Name = "colSchema";
            colSchema.ReadOnly = true;
            colSchema.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colTable
            colTable.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colTable.DataPropertyName = "TableName";
            colTable.HeaderText = "Table";
            colTable.Name = "colTable";
            colTable.ReadOnly = true;
            colTable.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colColumn
            colColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colColumn.DataPropertyName = "ColumnName";
            colColumn.HeaderText = "Column";
            colColumn.Name = "colColumn";
            colColumn.ReadOnly = true;
            colColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colType
            colType.DataPropertyName = "DataType";
            colType.HeaderText = "Type";
            colType.Name = "colType";
            colType.ReadOnly = true;
            colType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // FindColumnView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cbStartsWith);
            Controls.Add(txtFilter);
            Controls.Add(gvwColumns);
            Controls.Add(label1);
            Name = "FindColumnView";
            Size = new Size(429, 244);
            ((ISupportInitialize)gvwColumns).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
