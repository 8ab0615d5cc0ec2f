/*
 * Holds one browser tab: a connection picked in the combo box, a navigation tree whose node names
 * are view names, and a panel that shows one view at a time. Load fills the connection list, then
 * opens the default connection if it is listed, else the welcome view. Every navigation goes
 * through NavigateTo, which asks BrowserViewFactory for a view by name, adds it to the _views
 * history, shows it and refreshes it. Back and Forward only re-show views from the history. Views
 * report their status through ShowViewStatus. While _populating is set, combo changes made from
 * code open nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Data;
using DataSpot.Data.Entities;
using DataSpot.Util;

namespace DataSpot.Controls
{
    /// <summary>
    /// One browser tab: a saved connection, a tree of the entry views, the current view with its
    /// back and forward history, and a status strip for the current view's status.
    /// </summary>
    public class BrowserControl : UserControl
    {
        /// <summary>
        /// Built once from the system icons and shared by every instance.
        /// </summary>
        private static readonly Image WarningImage = SystemIcons.Warning.ToBitmap();
        private static readonly Image ErrorImage = SystemIcons.Error.ToBitmap();

        /// <summary>
        /// Keeps hidden views alive off the panel, so that Back and Forward can show them again.
        /// </summary>
        private NavigableList<BrowserViewControl> _views = new NavigableList<BrowserViewControl>();
        // Set while the list is filled from code, so that the selection it makes opens nothing.
        private bool _populating;

        public BrowserControl()
        {
            InitializeComponent();
        }

        public DatabaseConnection Connection { get; private set; }

        /// <summary>
        /// ShowView clears the panel before it adds a view, so the panel holds at most one view.
        /// This is null until the first view is shown.
        /// </summary>
        public BrowserViewControl CurrentView
        {
            get { return pnlView.Controls.Count > 0 ? (BrowserViewControl)pnlView.Controls[0] : null; }
        }

        private void BrowserControl_Load(object sender, EventArgs e)
        {
            PopulateConnectionsList();
            // The ?? "" keeps a null default name out of the key lookup. A name that is not among
            // the saved connections falls back to the welcome view.
            if (ConnectionManager.Connections.ContainsKey(ConnectionManager.DefaultConnectionName ?? ""))
            {
                OpenConnection(ConnectionManager.DefaultConnectionName);
            }
            else
            {
                NavigateTo(WelcomeView.ViewName);
            }
        }

        /// <summary>
        /// Can be called again after the saved connections change. It reselects the open connection
        /// if its name is still listed. Clearing and refilling can change the selection, which
        /// _populating keeps from reopening anything.
        /// </summary>
        public void PopulateConnectionsList()
        {
            _populating = true;
            cboConnections.Items.Clear();
            foreach (string name in ConnectionManager.Connections.Keys)
            {
                cboConnections.Items.Add(name);
            }
            if (Connection != null && cboConnections.Items.Contains(Connection.Name))
            {
                cboConnections.SelectedItem = Connection.Name;
            }
            _populating = false;
        }

        /// <summary>
        /// GetConnection may give null. In that case the tree is disabled and the welcome view
        /// opens. The history is cleared because old views read Browser.Connection and would
        /// otherwise query the newly opened connection.
        /// </summary>
        public void OpenConnection(string name)
        {
            ConnectionManager.SelectConnection(name);
            Connection = ConnectionManager.GetConnection(name);
            _populating = true;
            cboConnections.SelectedItem = name;
            _populating = false;
            _views.RemoveAll();
            tvNav.Enabled = Connection != null;
            // "nodeTableList" is the name of the tree's Tables node.
            NavigateTo(Connection != null ? "nodeTableList" : WelcomeView.ViewName);
        }

        private void cboConnections_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_populating && cboConnections.SelectedItem != null)
            {
                OpenConnection(cboConnections.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// This covers keyboard selection and selection set from code.
        /// </summary>
        private void tvNav_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A mouse click opens its view in NodeMouseClick, so that it opens once.
            if (e.Action != TreeViewAction.ByMouse)
                NavigateTo(e.Node.Name);
        }

        /// <summary>
        /// Clicks on the expand glyph only expand the node, and right clicks are ignored.
        /// </summary>
        private void tvNav_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Unlike AfterSelect, this also fires for the node that is already selected.
            if (e.Button == MouseButtons.Left && tvNav.HitTest(e.Location).Location != TreeViewHitTestLocations.PlusMinus)
                NavigateTo(e.Node.Name);
        }

        /// <summary>
        /// If the factory gives null for a name, nothing changes. The view is shown before it is
        /// refreshed because ShowViewStatus ignores any view that is not on the panel. Refreshing
        /// first would keep the view's "Retrieving data..." status off the strip.
        /// </summary>
        public void NavigateTo(string viewName, params object[] props)
        {
            BrowserViewControl view = BrowserViewFactory.GetViewControl(this, viewName, props);
            if (view == null)
                return;
            _views.Add(view);
            ShowView(view);
            view.RefreshView();
        }

        public void NavigateToTableColumns(string tableName)
        {
            NavigateTo("nodeTableColumns", tableName);
        }

        /// <summary>
        /// A null filters is still passed on as an element of props.
        /// </summary>
        public void NavigateToTableRows(string tableName, List<ColumnFilter> filters = null)
        {
            NavigateTo("nodeTableRows", tableName, filters);
        }

        public void NavigateToTableRecord(string tableName, string primaryKey)
        {
            NavigateTo("nodeTableRecord", tableName, primaryKey);
        }

        public void NavigateToSqlEditor(string sql)
        {
            NavigateTo("nodeSQL", sql);
        }

        public void NavigateToSprocSource(string sprocName)
        {
            NavigateTo("nodeSprocView", sprocName);
        }

        public void NavigateToSprocExecute(string sprocName)
        {
            NavigateTo("nodeSprocExec", sprocName);
        }

        public void NavigateToFunctionSource(string fnName)
        {
            NavigateTo("nodeFnView", fnName);
        }

        public void NavigateToFunctionExecute(string fnName)
        {
            NavigateTo("nodeFnExec", fnName);
        }

        /// <summary>
        /// Views from the history are shown again without RefreshView, so they keep the data from
        /// their last load.
        /// </summary>
        public void NavigateBack()
        {
            if (_views.HasPrevious)
                ShowView(_views.Back());
        }

        public void NavigateForward()
        {
            if (_views.HasNext)
                ShowView(_views.Forward());
        }

        public void RefreshCurrentView()
        {
            if (CurrentView != null)
                CurrentView.RefreshView();
        }

        private void ShowView(BrowserViewControl view)
        {
            // The views stay in the history, so they are taken off the panel, not disposed.
            pnlView.Controls.Clear();
            view.Dock = DockStyle.Fill;
            pnlView.Controls.Add(view);
            // BrowserTabControl hosts this control directly in a TabPage, so the tab caption
            // follows the view's title.
            if (Parent is TabPage)
                Parent.Text = view.Title;
            ShowViewStatus(view);
        }

        /// <summary>
        /// Views call this whenever their status changes. A view that is not on the panel is
        /// ignored, so that a hidden view does not overwrite the strip. Any image other than Error
        /// or Warning clears the icon.
        /// </summary>
        internal void ShowViewStatus(BrowserViewControl view)
        {
            if (view != CurrentView)
                return;
            lblStatus.Text = view.StatusMessage;
            lblStatus.Image = view.StatusImage == StatusImage.Error ? ErrorImage
                : view.StatusImage == StatusImage.Warning ? WarningImage : null;
            lblRowStatus.Text = view.RowStatusMessage;
            // Queries run on the UI thread, so without this repaint a "Retrieving data..." status
            // would not appear until the query finished.
            statusStrip.Refresh();
        }

        private ComboBox cboConnections;
        private Label lblConnection;
        private SplitContainer splitContainer;
        private TreeView tvNav;
        private Panel pnlView;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lblStatus;
        private ToolStripStatusLabel lblRowStatus;

        /// <summary>
        /// The node names set here are the view names that NavigateTo is given. The tree starts
        /// disabled until OpenConnection finds a connection.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode nodeTableFindColumn = new TreeNode("Find Column") { Name = "nodeTableFindColumn" };
            TreeNode nodeTableList = new TreeNode("Tables", new TreeNode[] { nodeTableFindColumn }) { Name = "nodeTableList" };
            TreeNode nodeSprocSearch = new TreeNode("Search") { Name = "nodeSprocSearch" };
            TreeNode nodeSprocList = new TreeNode("Stored Procedures", new TreeNode[] { nodeSprocSearch }) { Name = "nodeSprocList" };
            TreeNode nodeFnSearch = new TreeNode("Search") { Name = "nodeFnSearch" };
            TreeNode nodeFnList = new TreeNode("Functions", new TreeNode[] { nodeFnSearch }) { Name = "nodeFnList" };
            TreeNode nodeSQL = new TreeNode("SQL Editor") { Name = "nodeSQL" };
            cboConnections = new ComboBox();
            lblConnection = new Label();
            splitContainer = new SplitContainer();
            tvNav = new TreeView();
            pnlView = new Panel();
            statusStrip = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            lblRowStatus = new ToolStripStatusLabel();
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // lblConnection
            lblConnection.AutoSize = true;
            lblConnection.Location = new Point(3, 7);
            lblConnection.Name = "lblConnection";
            lblConnection.Text = "Connection";
            // cboConnections
            cboConnections.DropDownStyle = ComboBoxStyle.DropDownList;
            cboConnections.Location = new Point(70, 4);
            cboConnections.Name = "cboConnections";
            cboConnections.Size = new Size(221, 21);
            cboConnections.TabIndex = 0;
            cboConnections.SelectedIndexChanged += new EventHandler(cboConnections_SelectedIndexChanged);
            // splitContainer
            splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer.Location = new Point(0, 30);
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(tvNav);
            splitContainer.Panel2.Controls.Add(pnlView);
            splitContainer.Size = new Size(640, 328);
            splitContainer.SplitterDistance = 160;
            splitContainer.TabIndex = 1;
            // tvNav
            tvNav.Dock = DockStyle.Fill;
            tvNav.Enabled = false;
            tvNav.HideSelection = false;
            tvNav.Name = "tvNav";
            tvNav.Nodes.AddRange(new TreeNode[] { nodeTableList, nodeSprocList, nodeFnList, nodeSQL });
            tvNav.AfterSelect += new TreeViewEventHandler(tvNav_AfterSelect);
            tvNav.NodeMouseClick += new TreeNodeMouseClickEventHandler(tvNav_NodeMouseClick);
            // pnlView
            pnlView.Dock = DockStyle.Fill;
            pnlView.Name = "pnlView";
            // statusStrip
            statusStrip.Items.AddRange(new ToolStripItem[] { lblStatus, lblRowStatus });
            statusStrip.Name = "statusStrip";
            statusStrip.SizingGrip = false;
            // lblStatus
            lblStatus.Name = "lblStatus";
            lblStatus.Spring = true;
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // lblRowStatus
            lblRowStatus.Name = "lblRowStatus";
            // BrowserControl
            Controls.Add(splitContainer);
            Controls.Add(cboConnections);
            Controls.Add(lblConnection);
            Controls.Add(statusStrip);
            Name = "BrowserControl";
            Size = new Size(640, 380);
            Load += new EventHandler(BrowserControl_Load);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
