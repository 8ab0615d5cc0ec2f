/*
 * A Windows Forms view that lists stored procedures matching a filter and opens the chosen one's
 * definition or execute view. Typing starts a 250 ms timer, and its Tick handler calls BindGrid
 * once the text has stopped changing. BindGrid passes the filter and the starts-with setting to
 * GetRoutines and binds the returned list to the grid. Show All, the check box and RefreshView
 * also go through BindGrid. Double click, Enter and the context menu turn the selected row into a
 * schema-qualified name and pass it to the navigate methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Data;
using DataSpot.Data.Entities;

namespace DataSpot.Controls
{
    /// <summary>
    /// Lists stored procedures matching the filter box. Nothing is queried until there is filter
    /// text or Show All is used.
    /// </summary>
    public class SProcListView : BrowserViewControl
    {
        public const string ViewName = "nodeSprocList";
        /// <summary>
        /// Last text seen by filterTimer_Tick, which compares it with the box to tell whether
        /// typing has paused.
        /// </summary>
        private string _filterValue = "";
        /// <summary>
        /// A Windows Forms timer, so its ticks run on the UI thread and the handler can read and
        /// bind controls directly.
        /// </summary>
        private Timer _filterTimer;

        public SProcListView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return "Stored Procedure List"; }
        }

        /// <summary>
        /// Reruns the query with the current filter and match mode. It does nothing while the
        /// filter is empty and ShowAll is false.
        /// </summary>
        public override void RefreshView()
        {
            BindGrid();
        }

        private void SProcListView_Load(object sender, EventArgs e)
        {
            // Only the Schema and Name columns from InitializeComponent are shown, which keeps the
            // column order that GetSprocName reads by index.
            gvwSprocs.AutoGenerateColumns = false;
        }


        /// <summary>
        /// Lets BindGrid query with an empty filter, which it otherwise skips.
        /// </summary>
        public bool ShowAll { get; set; }

        public string FilterText
        {
            get { return txtFilter.Text; }
            set
            {
                // This raises TextChanged, so the grid rebinds after the timer delay rather than
                // at once.
                txtFilter.Text = value;
                // A filter set from code replaces any earlier Show All request.
                ShowAll = false;
            }
        }
        public bool StartsWith
        {
            get { return cbStartsWith.Checked; }
            set { cbStartsWith.Checked = value; }
        }

        public void BindGrid()
        {
            // With no filter text and no Show All, nothing is queried and the grid keeps its
            // previous rows.
            if (txtFilter.Text != "" || ShowAll)
            {
                Cursor.Current = Cursors.WaitCursor;
                ShowStatus("Retrieving data...");
                try
                {
                    var procs = GetRoutines(txtFilter.Text, StartsWith);
                    gvwSprocs.DataSource = procs;
                    // For example, a list of 12 routines with the default suffix shows "12 procs".
                    RowStatusMessage = procs.Count + CountSuffix;
                    ShowStatus("Ready");
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                    MessageBox.Show(this, ex.Message, "SQL Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Overriding this, the navigate methods and CountSuffix lets a subclass list and open
        /// other routines with the same filtering and grid.
        /// </summary>
        protected virtual List<Routine> GetRoutines(string filter, bool startsWith)
        {
            return Connection.SchemaProxy.GetStoredProcs(filter, startsWith);
        }

        protected virtual void NavigateToSource(string name)
        {
            Browser.NavigateToSprocSource(name);
        }

        protected virtual void NavigateToExecute(string name)
        {
            Browser.NavigateToSprocExecute(name);
        }

        protected virtual string CountSuffix
        {
            get { return " procs"; }
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // The timer is created on first use and reused. Each keystroke only makes sure it is
            // running.
            if (_filterTimer == null)
            {
                _filterTimer = new Timer();
                _filterTimer.Interval = 250;
                _filterTimer.Tick += new EventHandler(filterTimer_Tick); 
            }
            
            // Start on a running timer does not restart the interval, so ticks keep coming every
            // 250 ms while typing continues.
            _filterTimer.Start();
        }

        private void filterTimer_Tick(object sender, EventArgs e)
        {
            // The grid is bound only when the text is the same on two consecutive ticks. A query
            // therefore runs at least one 250 ms interval after the last change it sees, not on
            // every keystroke.
            if (_filterValue != txtFilter.Text)
            {
                // For example, if "ab" is typed within one interval, the first tick stores "ab"
                // and the next tick, seeing "ab" again, stops the timer and binds.
                _filterValue = txtFilter.Text;
            }
            else
            {
                _filterTimer.Stop();
                BindGrid();
            }
        }


        private void btnShowAll_Click(object sender, EventArgs e)
        {
            // Setting txtFilter directly does not reset ShowAll, unlike the FilterText setter.
            txtFilter.Text = "";
            // This must be set before RefreshView, or BindGrid would skip the query for the empty
            // text.
            ShowAll = true;
            RefreshView();
        }

        private void cbStartsWith_CheckedChanged(object sender, EventArgs e)
        {
            // The grid updates at once for the new match mode, unless the filter is empty and
            // ShowAll is false.
            RefreshView();
        }


        private void gvwSprocs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the column header.
            if (e.RowIndex < 0)
                return;
            GotoSprocSourceView(e.RowIndex);
        }

        private void gvwSprocs_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter navigates only when some cell is selected.
            if ((e.KeyCode == Keys.Return) && (gvwSprocs.SelectedCells.Count > 0))
            {
                GotoSprocSourceView(gvwSprocs.SelectedRow);
            }
        }

        private void GotoSprocSourceView(int row)
        {
            NavigateToSource(GetSprocName(row));
        }

        private string GetSprocName(int row)
        {
            // Column 0 is the schema and column 1 the name, as set up in InitializeComponent.
            // Column order must stay this way.
            string schema = gvwSprocs[0, row].Value.ToString();
            string name = gvwSprocs[1, row].Value.ToString();

            // For example, "dbo" and "GetOrders" give "dbo.GetOrders". An empty schema gives just
            // the name.
            return string.IsNullOrEmpty(schema) ? name : schema + "." + name;
        }

        private void gvwSprocs_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                // A right click selects the cell under the pointer, so the context menu acts on
                // that row.
                gvwSprocs.ClearSelection();
                gvwSprocs[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }


        private void miView_Click(object sender, EventArgs e)
        {
            if (gvwSprocs.SelectedCells.Count > 0)
            {
                GotoSprocSourceView(gvwSprocs.SelectedRow);
            }
        }

        private void miExecute_Click(object sender, EventArgs e)
        {
            if (gvwSprocs.SelectedCells.Count > 0)
            {
                // Execute builds the schema-qualified name the same way as the Definition item.
                NavigateToExecute(GetSprocName(gvwSprocs.SelectedRow));
            }
        }

        private IContainer components;
        private TextBox txtFilter;
        private Label label1;
        private FormattedDataGridView gvwSprocs;
        private ContextMenuStrip cmsView;
        private ToolStripMenuItem miView;
        private ToolStripMenuItem miExecute;
        private Button btnShowAll;
        private CheckBox cbStartsWith;
        private DataGridViewTextBoxColumn Schema;
        private DataGridViewTextBoxColumn colName;

        /// <summary>
        /// components owns the context menu, which was created with it in InitializeComponent, so
        /// disposing components releases the menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events. cbStartsWith is checked before its
        /// CheckedChanged handler is attached, so construction triggers no RefreshView and
        /// starts-with matching is the default.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SProcListView));
            txtFilter = new TextBox();
            label1 = new Label();
            gvwSprocs = new FormattedDataGridView();
            Schema = new DataGridViewTextBoxColumn();
            colName = new DataGridViewTextBoxColumn();
            cmsView = new ContextMenuStrip(components);
            miView = new ToolStripMenuItem();
            miExecute = new ToolStripMenuItem();
            btnShowAll = new Button();
            cbStartsWith = new CheckBox();
            ((ISupportInitialize)gvwSprocs).BeginInit();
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
            // gvwSprocs
            gvwSprocs.AllowUserToAddRows = false;
            gvwSprocs.AllowUserToDeleteRows = false;
            gvwSprocs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwSprocs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwSprocs.Columns.AddRange(new DataGridViewColumn[] { Schema, colName });
            gvwSprocs.ContextMenuStrip = cmsView;
            gvwSprocs.Location = new Point(6, 58);
            gvwSprocs.Name = "gvwSprocs";
            gvwSprocs.ReadOnly = true;
            gvwSprocs.RowHeadersWidth = 25;
            gvwSprocs.Size = new Size(420, 183);
            gvwSprocs.TabIndex = 3;
            gvwSprocs.CellDoubleClick += new DataGridViewCellEventHandler(gvwSprocs_CellDoubleClick);
            gvwSprocs.CellMouseDown += new DataGridViewCellMouseEventHandler(gvwSprocs_CellMouseDown);
            gvwSprocs.KeyDown += new KeyEventHandler(gvwSprocs_KeyDown);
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
            colName.Resizable = DataGridViewTriState.True;
            colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            colName.Width = 41;
            // cmsView
            cmsView.Items.AddRange(new ToolStripItem[] { miView, miExecute });
            cmsView.Name = "cmsView";
            cmsView.Size = new Size(131, 48);
            // miView
            miView.Image = (Image)resources.GetObject("miView.Image");
            miView.Name = "miView";
            miView.Size = new Size(164, 22);
            miView.Text = "Definition";
            miView.Click += new EventHandler(miView_Click);
            // miExecute
            miExecute.Image = (Image)resources.GetObject("miExecute.Image");
            miExecute.Name = "miExecute";
            miExecute.Size = new Size(130, 22);
            miExecute.Text = "Execute";
            miExecute.Click += new EventHandler(miExecute_Click);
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
            // SProcListView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cbStartsWith);
            Controls.Add(txtFilter);
            Controls.Add(btnShowAll);
            Controls.Add(gvwSprocs);
            Controls.Add(label1);
            Name = "SProcListView";
            Size = new Size(429, 244);
            Load += new EventHandler(SProcListView_Load);
            ((ISupportInitialize)gvwSprocs).EndInit();
            cmsView.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
