/*
 * Loads the columns of the table named by TableName through the schema proxy and binds them to a
 * key-aware grid with five fixed columns. TableName must be set before RefreshView, since both the
 * query and Title read it. The status line gets the row count, so a table with seven columns shows
 * "7 columns".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataSpot.Controls
{
    /// <summary>
    /// Shows the column definitions of one table; the grid colours the key columns.
    /// </summary>
    public class TableColumnsView : BrowserViewControl
    {
        public TableColumnsView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public string TableName { get; set; }

        public override string Title
        {
            get { return "Columns: " + TableName; }
        }

        public override void RefreshView()
        {
            RunQuery(delegate
            {
                var columns = Connection.SchemaProxy.GetTableColumns(TableName);
                gvwColumns.DataSource = columns;
                RowStatusMessage = columns.Count + " columns";
            });
        }

        private IContainer components;
        private TableColumnsGridView gvwColumns;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colSize;
        private DataGridViewTextBoxColumn colNullable;
        private DataGridViewTextBoxColumn colDefault;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the five mapped properties appear, each through its
        /// column's DataPropertyName.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            gvwColumns = new TableColumnsGridView();
            colName = new DataGridViewTextBoxColumn();
            colType = new DataGridViewTextBoxColumn();
            colSize = new DataGridViewTextBoxColumn();
            colNullable = new DataGridViewTextBoxColumn();
            colDefault = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)gvwColumns).BeginInit();
            SuspendLayout();
            // gvwColumns
            gvwColumns.AllowUserToAddRows = false;
            gvwColumns.AllowUserToDeleteRows = false;
            gvwColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwColumns.AutoGenerateColumns = false;
            gvwColumns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // The grid colours column 0 by the key flags, so the name must stay first.
            gvwColumns.Columns.AddRange(new DataGridViewColumn[] { colName, colType, colSize, colNullable, colDefault });
            gvwColumns.Location = new Point(6, 6);
            gvwColumns.Name = "gvwColumns";
            gvwColumns.ReadOnly = true;
            gvwColumns.RowHeadersWidth = 25;
            gvwColumns.Size = new Size(420, 235);
            gvwColumns.TabIndex = 0;
            // colName
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colName.DataPropertyName = "ColumnName";
            colName.HeaderText = "Name";
            colName.Name = "colName";
            colName.ReadOnly = true;
            colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colType
            colType.DataPropertyName = "DataType";
            colType.HeaderText = "Type";
            colType.Name = "colType";
            colType.ReadOnly = true;
            colType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colSize
            colSize.DataPropertyName = "Size";
            colSize.HeaderText = "Size";
            colSize.Name = "colSize";
            colSize.ReadOnly = true;
            colSize.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colNullable
            colNullable.DataPropertyName = "IsNullable";
            colNullable.HeaderText = "Nullable";
            colNullable.Name = "colNullable";
            colNullable.ReadOnly = true;
            colNullable.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colDefault
            colDefault.DataPropertyName = "DefaultValue";
            colDefault.HeaderText = "Default";
            colDefault.Name = "colDefault";
            colDefault.ReadOnly = true;
            colDefault.SortMode = DataGridViewColumnSortMode.NotSortable;
            // TableColumnsView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gvwColumns);
            Name = "TableColumnsView";
            Size = new Size(429, 244);
            ((ISupportInitialize)gvwColumns).EndInit();
            ResumeLayout(false);
        }
    }
}
