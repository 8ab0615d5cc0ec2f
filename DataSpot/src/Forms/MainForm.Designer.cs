namespace DataSpot.Forms {
    partial class MainForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The components container owns cmsTabs, which was created with it, so disposing it
            // releases the context menu too.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base class disposes the child controls, including toolStripContainer1 and
            // everything docked in it.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tabBrowsers = new DataSpot.Controls.BrowserTabControl();
            this.cmsTabs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miNewTab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miCloseTab = new System.Windows.Forms.ToolStripMenuItem();
            this.miCloseOtherTabs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.miConnections = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectionsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectionsEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectionEditItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectionsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectionDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miConnectionsExport = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectionsImport = new System.Windows.Forms.ToolStripMenuItem();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileNewTab = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileCloseTab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewBack = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewForward = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.miHelpCheckUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpContact = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpEvmeVan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.cmsTabs.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabBrowsers);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(792, 410);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(792, 434);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
            this.toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tabBrowsers
            // 
            this.tabBrowsers.ContextMenuStrip = this.cmsTabs;
            this.tabBrowsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabBrowsers.Location = new System.Drawing.Point(0, 0);
            this.tabBrowsers.Name = "tabBrowsers";
            this.tabBrowsers.Size = new System.Drawing.Size(792, 410);
            this.tabBrowsers.TabIndex = 0;
            // 
            // cmsTabs
            // 
            this.cmsTabs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewTab,
            this.toolStripSeparator2,
            this.miCloseTab,
            this.miCloseOtherTabs});
            this.cmsTabs.Name = "cmsTabs";
            this.cmsTabs.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmsTabs.ShowImageMargin = false;
            this.cmsTabs.Size = new System.Drawing.Size(140, 76);
            // 
            // miNewTab
            // 
            this.miNewTab.Name = "miNewTab";
            this.miNewTab.Size = new System.Drawing.Size(139, 22);
            this.miNewTab.Text = "New Tab";
            this.miNewTab.Click += new System.EventHandler(this.miFileNewTab_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(136, 6);
            // 
            // miCloseTab
            // 
            this.miCloseTab.Name = "miCloseTab";
            this.miCloseTab.Size = new System.Drawing.Size(139, 22);
            this.miCloseTab.Text = "Close Tab";
            this.miCloseTab.Click += new System.EventHandler(this.miFileCloseTab_Click);
            // 
            // miCloseOtherTabs
            // 
            this.miCloseOtherTabs.Name = "miCloseOtherTabs";
            this.miCloseOtherTabs.Size = new System.Drawing.Size(139, 22);
            this.miCloseOtherTabs.Text = "Close Other Tabs";
            this.miCloseOtherTabs.Click += new System.EventHandler(this.miCloseOtherTabs_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile,
            this.viewToolStripMenuItem,
            this.miConnections,
            this.miHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // miConnections
            // 
            this.miConnections.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miConnectionsAdd,
            this.miConnectionsEdit,
            this.miConnectionsDelete,
            this.toolStripSeparator3,
            this.miConnectionsExport,
            this.miConnectionsImport});
            this.miConnections.Name = "miConnections";
            this.miConnections.Size = new System.Drawing.Size(86, 20);
            this.miConnections.Text = "&Connections";
            // 
            // miConnectionsAdd
            // 
            this.miConnectionsAdd.Image = ((System.Drawing.Image)(resources.GetObject("miConnectionsAdd.Image")));
            this.miConnectionsAdd.Name = "miConnectionsAdd";
            this.miConnectionsAdd.Size = new System.Drawing.Size(110, 22);
            this.miConnectionsAdd.Text = "&Add";
            this.miConnectionsAdd.Click += new System.EventHandler(this.miConnectionAdd_Click);
            // 
            // miConnectionsEdit
            // 
            this.miConnectionsEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miConnectionEditItem});
            this.miConnectionsEdit.Image = ((System.Drawing.Image)(resources.GetObject("miConnectionsEdit.Image")));
            this.miConnectionsEdit.Name = "miConnectionsEdit";
            this.miConnectionsEdit.Size = new System.Drawing.Size(110, 22);
            this.miConnectionsEdit.Text = "&Edit";
            this.miConnectionsEdit.DropDownOpening += new System.EventHandler(this.miConnectionsEdit_DropDownOpening);
            // 
            // miConnectionEditItem
            // 
            this.miConnectionEditItem.Name = "miConnectionEditItem";
            this.miConnectionEditItem.Size = new System.Drawing.Size(136, 22);
            this.miConnectionEditItem.Text = "Connection";
            // 
            // miConnectionsDelete
            // 
            this.miConnectionsDelete.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miConnectionDeleteItem});
            this.miConnectionsDelete.Name = "miConnectionsDelete";
            this.miConnectionsDelete.Size = new System.Drawing.Size(110, 22);
            this.miConnectionsDelete.Text = "&Delete";
            this.miConnectionsDelete.DropDownOpening += new System.EventHandler(this.miConnectionsDelete_DropDownOpening);
            // 
            // miConnectionDeleteItem
            // 
            this.miConnectionDeleteItem.Name = "miConnectionDeleteItem";
            this.miConnectionDeleteItem.Size = new System.Drawing.Size(136, 22);
            this.miConnectionDeleteItem.Text = "Connection";
            this.miConnectionDeleteItem.Click += new System.EventHandler(this.miConnectionDeleteItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(107, 6);
            // 
            // miConnectionsExport
            // 
            this.miConnectionsExport.Name = "miConnectionsExport";
            this.miConnectionsExport.Size = new System.Drawing.Size(110, 22);
            this.miConnectionsExport.Text = "E&xport";
            this.miConnectionsExport.Click += new System.EventHandler(this.miConnectionsExport_Click);
            // 
            // miConnectionsImport
            // 
            this.miConnectionsImport.Name = "miConnectionsImport";
            this.miConnectionsImport.Size = new System.Drawing.Size(110, 22);
            this.miConnectionsImport.Text = "&Import";
            this.miConnectionsImport.Click += new System.EventHandler(this.miConnectionsImport_Click);
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFileNewTab,
            this.miFileCloseTab,
            this.toolStripSeparator1,
            this.miPreferences,
            this.toolStripSeparator6,
            this.miFileExit});
            this.miFile.Name = "miFile";
            this.miFile.Size = new System.Drawing.Size(37, 20);
            this.miFile.Text = "&File";
            // 
            // miFileNewTab
            // 
            this.miFileNewTab.Name = "miFileNewTab";
            this.miFileNewTab.Size = new System.Drawing.Size(135, 22);
            this.miFileNewTab.Text = "New &Tab";
            this.miFileNewTab.Click += new System.EventHandler(this.miFileNewTab_Click);
            // 
            // miFileCloseTab
            // 
            this.miFileCloseTab.Name = "miFileCloseTab";
            this.miFileCloseTab.Size = new System.Drawing.Size(135, 22);
            this.miFileCloseTab.Text = "&Close Tab";
            this.miFileCloseTab.Click += new System.EventHandler(this.miFileCloseTab_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(132, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // miPreferences
            // 
            this.miPreferences.Name = "miPreferences";
            this.miPreferences.Size = new System.Drawing.Size(135, 22);
            this.miPreferences.Text = "&Preferences";
            this.miPreferences.Visible = false;
            this.miPreferences.Click += new System.EventHandler(this.miPreferences_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(132, 6);
            // 
            // miFileExit
            // 
            this.miFileExit.Name = "miFileExit";
            this.miFileExit.Size = new System.Drawing.Size(135, 22);
            this.miFileExit.Text = "E&xit";
            this.miFileExit.Click += new System.EventHandler(this.miFileExit_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miViewBack,
            this.miViewForward,
            this.miViewRefresh});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // miViewBack
            // 
            this.miViewBack.Image = ((System.Drawing.Image)(resources.GetObject("miViewBack.Image")));
            this.miViewBack.Name = "miViewBack";
            this.miViewBack.Size = new System.Drawing.Size(117, 22);
            this.miViewBack.Text = "&Back";
            this.miViewBack.Click += new System.EventHandler(this.miViewBack_Click);
            // 
            // miViewForward
            // 
            this.miViewForward.Image = ((System.Drawing.Image)(resources.GetObject("miViewForward.Image")));
            this.miViewForward.Name = "miViewForward";
            this.miViewForward.Size = new System.Drawing.Size(117, 22);
            this.miViewForward.Text = "&Forward";
            this.miViewForward.Click += new System.EventHandler(this.miViewForward_Click);
            // 
            // miViewRefresh
            // 
            this.miViewRefresh.Image = ((System.Drawing.Image)(resources.GetObject("miViewRefresh.Image")));
            this.miViewRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.miViewRefresh.Name = "miViewRefresh";
            this.miViewRefresh.Size = new System.Drawing.Size(117, 22);
            this.miViewRefresh.Text = "&Refresh";
            this.miViewRefresh.Click += new System.EventHandler(this.miViewRefresh_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHelpContents,
            this.toolStripSeparator5,
            this.miHelpCheckUpdates,
            this.miHelpContact,
            this.miHelpEvmeVan,
            this.toolStripSeparator4,
            this.miHelpAbout});
            this.miHelp.Name = "miHelp";
            this.miHelp.Size = new System.Drawing.Size(44, 20);
            this.miHelp.Text = "&Help";
            // 
            // miHelpContents
            // 
            this.miHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("miHelpContents.Image")));
            this.miHelpContents.Name = "miHelpContents";
            this.miHelpContents.Size = new System.Drawing.Size(203, 22);
            this.miHelpContents.Text = "Contents";
            this.miHelpContents.Click += new System.EventHandler(this.miHelpContents_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(200, 6);
            // 
            // miHelpCheckUpdates
            // 
            this.miHelpCheckUpdates.Name = "miHelpCheckUpdates";
            this.miHelpCheckUpdates.Size = new System.Drawing.Size(203, 22);
            this.miHelpCheckUpdates.Text = "Check for Updates";
            this.miHelpCheckUpdates.Click += new System.EventHandler(this.miHelpCheckUpdates_Click);
            // 
            // miHelpContact
            // 
            this.miHelpContact.Name = "miHelpContact";
            this.miHelpContact.Size = new System.Drawing.Size(203, 22);
            this.miHelpContact.Text = "Contact Us";
            this.miHelpContact.Click += new System.EventHandler(this.miHelpContact_Click);
            // 
            // miHelpEvmeVan
            // 
            this.miHelpEvmeVan.Name = "miHelpEvmeVan";
            this.miHelpEvmeVan.Size = new System.Drawing.Size(203, 22);
            this.miHelpEvmeVan.Text = "Visit EvmeVan Software";
            this.miHelpEvmeVan.Click += new System.EventHandler(this.miHelpEvmeVan_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(200, 6);
            // 
            // miHelpAbout
            // 
            this.miHelpAbout.Name = "miHelpAbout";
            this.miHelpAbout.Size = new System.Drawing.Size(203, 22);
            this.miHelpAbout.Text = "&About";
            this.miHelpAbout.Click += new System.EventHandler(this.miHelpAbout_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 434);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "DataSpot";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.cmsTabs.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        /// <summary>
        /// Built and filled here and attached to tabBrowsers as its context menu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsTabs;
        private System.Windows.Forms.ToolStripMenuItem miCloseTab;
        private System.Windows.Forms.ToolStripMenuItem miCloseOtherTabs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miNewTab;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miConnections;
        private System.Windows.Forms.ToolStripMenuItem miConnectionsAdd;
        private System.Windows.Forms.ToolStripMenuItem miConnectionsEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miConnectionsExport;
        private System.Windows.Forms.ToolStripMenuItem miConnectionsImport;
        private System.Windows.Forms.ToolStripMenuItem miFile;
        private System.Windows.Forms.ToolStripMenuItem miFileExit;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miHelpAbout;
        /// <summary>
        /// A placeholder only: PopulateConnectionsMenu clears this submenu each time it opens, so
        /// this item is never shown.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miConnectionEditItem;
        private System.Windows.Forms.ToolStripMenuItem miConnectionsDelete;
        /// <summary>
        /// A placeholder like miConnectionEditItem; its Click wiring is dropped when the submenu is
        /// cleared and rebuilt.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miConnectionDeleteItem;
        /// <summary>
        /// MainForm expects the first control on every tab page of this control to be a
        /// BrowserControl.
        /// </summary>
        private DataSpot.Controls.BrowserTabControl tabBrowsers;
        private System.Windows.Forms.ToolStripMenuItem miFileNewTab;
        private System.Windows.Forms.ToolStripMenuItem miFileCloseTab;
        /// <summary>
        /// Hidden together with miPreferences so no stray separator appears while Preferences is
        /// invisible.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miHelpContents;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem miHelpEvmeVan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miViewBack;
        private System.Windows.Forms.ToolStripMenuItem miViewForward;
        private System.Windows.Forms.ToolStripMenuItem miViewRefresh;
        private System.Windows.Forms.ToolStripMenuItem miPreferences;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem miHelpContact;
        private System.Windows.Forms.ToolStripMenuItem miHelpCheckUpdates;
    }
}
