/*
 * Searches stored procedure definitions for the text in the search box and binds the matching
 * routines to a grid with a schema column and a name column. RefreshView and the Search button
 * both go through BindGrid. RefreshView skips the query while the box is empty, but the button
 * searches whatever text is there, empty or not. Double-clicking a row builds a schema-qualified
 * name and hands it to NavigateToSource. The three protected virtual members let a subclass change
 * the search call, the navigation target and the count wording while reusing the grid code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Data.Entities;

namespace DataSpot.Controls
{
    /// <summary>
    /// Lists the stored procedures whose definition contains the search text. Nothing is queried
    /// until there is search text or Search is used.
    /// </summary>
    public class SprocSearchView : BrowserViewControl
    {
        public const string ViewName = "nodeSprocSearch";

        public SprocSearchView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return "Stored Procedure Search"; }
        }

        public override void RefreshView()
        {
            // Only an exactly empty string is skipped, so text made only of spaces still runs a
            // search.
            if (txtSearch.Text != "")
            {
                BindGrid();
            }
        }

        /// <summary>
        /// This is the hook a subclass overrides to search a different kind of routine; the default
        /// asks the connection's schema proxy.
        /// </summary>
        protected virtual List<Routine> SearchRoutines(string search)
        {
            return Connection.SchemaProxy.SearchStoredProcs(search);
        }

        protected virtual void NavigateToSource(string name)
        {
            Browser.NavigateToSprocSource(name);
        }

        /// <summary>
        /// Appended straight after the count, so it needs its leading space: three matches give "3
        /// procs".
        /// </summary>
        protected virtual string CountSuffix
        {
            get { return " procs"; }
        }

        private void BindGrid()
        {
            RunQuery(delegate
            {
                // The box text is read inside the delegate, so the search uses whatever the box
                // holds when RunQuery runs it.
                var routines = SearchRoutines(txtSearch.Text);
                gvwSprocs.DataSource = routines;
                RowStatusMessage = routines.Count + CountSuffix;
            });
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        private void gvwSprocs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the column header gives a row index of -1, which would fail in
            // Rows below.
            if (e.RowIndex < 0)
                return;
            var routine = (Routine)gvwSprocs.Rows[e.RowIndex].DataBoundItem;
            // An empty or null schema gives the bare name; otherwise "dbo" and "GetOrders" give
            // "dbo.GetOrders".
            NavigateToSource(string.IsNullOrEmpty(routine.Schema) ? routine.Name : routine.Schema + "." + routine.Name);
        }

        private IContainer components = null;
        private Label label1;
        private TextBox txtSearch;
        private Button btnSearch;
        private FormattedDataGridView gvwSprocs;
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
        /// AutoGenerateColumns is off, so only the Schema and Name properties of each Routine
        /// appear, through the DataPropertyName of the two columns.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            txtSearch = new TextBox();
            btnSearch = new Button();
            gvwSprocs = new FormattedDataGridView();
            Schema = new DataGridViewTextBoxColumn();
            colName = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)gvwSprocs).BeginInit();
            SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(3, 7);
            label1.Name = "label1";
            label1.Size = new Size(41, 13);
            label1.TabIndex = 1;
            label1.Text = "Search";
            // txtSearch
            txtSearch.Location = new Point(50, 4);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(221, 20);
            txtSearch.TabIndex = 2;
            // btnSearch
            btnSearch.Location = new Point(277, 2);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(75, 23);
            btnSearch.TabIndex = 3;
            btnSearch.Text = "Search";
            btnSearch.UseVisualStyleBackColor = true;
            btnSearch.Click += new EventHandler(btnSearch_Click);
            // gvwSprocs
            gvwSprocs.AllowUserToAddRows = false;
            gvwSprocs.AllowUserToDeleteRows = false;
            gvwSprocs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwSprocs.AutoGenerateColumns = false;
            gvwSprocs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwSprocs.Columns.AddRange(new DataGridViewColumn[] { Schema, colName });
            gvwSprocs.Location = new Point(6, 30);
            gvwSprocs.Name = "gvwSprocs";
            gvwSprocs.ReadOnly = true;
            gvwSprocs.RowHeadersWidth = 25;
            gvwSprocs.Size = new Size(420, 211);
            gvwSprocs.TabIndex = 4;
            gvwSprocs.CellDoubleClick += new DataGridViewCellEventHandler(gvwSprocs_CellDoubleClick);
            // Schema
            Schema.DataPropertyName = "Schema";
            Schema.HeaderText = "Schema";
            Schema.Name = "Schema";
            Schema.ReadOnly = true;
            Schema.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colName
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colName.DataPropertyName = "Name";
            colName.HeaderText = "Name";
            colName.Name = "colName";
            colName.ReadOnly = true;
            colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // SprocSearchView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gvwSprocs);
            Controls.Add(btnSearch);
            Controls.Add(txtSearch);
            Controls.Add(label1);
            Name = "SprocSearchView";
            Size = new Size(429, 244);
            ((ISupportInitialize)gvwSprocs).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
