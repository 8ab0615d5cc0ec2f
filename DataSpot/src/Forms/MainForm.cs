/*
 * The main window: it hosts a tab control of browser views and runs the menus for connections,
 * tabs, navigation and help. At creation it keeps a static reference to itself, upgrades the
 * settings once, builds the controls and clears the SQL log. On Load it opens the first tab,
 * restores the saved window state, offers the welcome dialog and checks for a newer version.
 * Connection edits go through ConnectionManager, and NotifyConnectionsChanged then refreshes every
 * tab's connection list. On close it writes the window state and saves all settings.
 */
using System;
using System.Windows.Forms;
using DataSpot.Util;
using System.Diagnostics;
using DataSpot.Forms;
using DataSpot.Data;
using System.Net;
using System.Xml;
using System.IO;
using System.Threading;

namespace DataSpot.Forms
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Set by each constructor call, so Instance returns the most recently created MainForm.
    /// </summary>
    private static MainForm _instance;

    public MainForm()
    {
      _instance = this;
      // Runs before InitializeComponent, so the settings upgrade finishes before any control is
      // built.
      CheckVersionUpgrade();
      InitializeComponent();
      try
      {
        // Any exception from clearing the log is swallowed, so a failure here does not stop the
        // window from being created.
        SqlLog.Clear();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Runs only while the UpgradeSettings flag is true: it copies settings from the previous
    /// install, clears the flag, turns the version check back on and upgrades stored connections.
    /// Nothing here calls Save; the changed flags are written when MainForm_FormClosed saves the
    /// settings.
    /// </summary>
    void CheckVersionUpgrade()
    {
      if (Properties.Settings.Default.UpgradeSettings)
      {
        Properties.Settings.Default.Upgrade();
        Properties.Settings.Default.UpgradeSettings = false;
        Properties.Settings.Default.CheckNewVersion = true;
        ConnectionManager.UpgradeConnections();
      }
    }

    /// <summary>
    /// The first tab is added before the saved state is restored. The welcome dialog and the
    /// version check can each show a modal dialog, in that order.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
      tabBrowsers.AddBrowserTab();
      if (Properties.Settings.Default.FormState != null)
      {
        Properties.Settings.Default.FormState.LoadState(this);
      }
      CheckShowWelcome();
      CheckVersionAtStartup();
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {

    }

    /// <summary>
    /// Creates the state holder on the first close, then Save writes it together with every setting
    /// changed during the session, such as CheckNewVersion.
    /// </summary>
    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (Properties.Settings.Default.FormState == null)
      {
        Properties.Settings.Default.FormState = new WinFormState();
      }
      Properties.Settings.Default.FormState.SaveState(this);
      Properties.Settings.Default.Save();
    }

    public static MainForm Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// Expects the selected tab's first control to be a BrowserControl; any other control yields
    /// null through the as cast.
    /// </summary>
    Controls.BrowserControl CurrentBrowser
    {
      get
      {
        return tabBrowsers.SelectedTab.Controls[0] as Controls.BrowserControl;
      }
    }

    public Controls.BrowserTabControl TabBrowsers
    {
      get { return tabBrowsers; }
    }

    private void miConnectionAdd_Click(object sender, EventArgs e)
    {
      AddConnection();
    }

    /// <summary>
    /// Returns the new connection's name, or null when the dialog is not closed with OK. The
    /// welcome dialog also calls this.
    /// </summary>
    public string AddConnection()
    {
      string name = null;
      using (ConnectionDialog dlg = new ConnectionDialog())
      {
        DialogResult result = dlg.ShowDialog(this);
        if (result == DialogResult.OK)
        {
          DatabaseConnectionSettings settings = dlg.ConnectionSettings;
          name = settings.Name;
          ConnectionManager.AddConnection(settings);
          NotifyConnectionsChanged();
        }
      }
      return name;
    }

    private void miConnectionsEdit_DropDownOpening(object sender, EventArgs e)
    {
      PopulateConnectionsMenu(miConnectionsEdit, new EventHandler(miConnectionEditItem_Click));
    }

    /// <summary>
    /// Rebuilds the submenu each time it opens, so it shows the current connections and replaces
    /// the designer's placeholder item. Each item's text is the connection key, which the click
    /// handlers use to look the connection up. With no connections, a single disabled "No
    /// connections" item is shown.
    /// </summary>
    void PopulateConnectionsMenu(ToolStripMenuItem miParent, EventHandler itemClickHandler)
    {
      miParent.DropDownItems.Clear();
      if (ConnectionManager.Connections.Count > 0)
      {
        foreach (string key in ConnectionManager.Connections.Keys)
        {
          miParent.DropDownItems.Add(key, null, itemClickHandler);
        }
      }
      else
      {
        ToolStripMenuItem mi = new ToolStripMenuItem("No connections");
        mi.Enabled = false;
        miParent.DropDownItems.Add(mi);
      }
    }

    /// <summary>
    /// The clicked item's text selects the connection to edit. The edited settings are stored under
    /// their possibly new name. For example, renaming "Dev" to "Test" adds "Test", then removes
    /// "Dev" and refreshes the tabs. When the name is unchanged, the connection is stored again and
    /// no refresh is sent.
    /// </summary>
    private void miConnectionEditItem_Click(object sender, EventArgs e)
    {
      using (ConnectionDialog dlg = new ConnectionDialog())
      {
        dlg.Text = "Edit Connection";
        string oldConnectionName = (sender as ToolStripMenuItem).Text;
        DatabaseConnectionSettings settings = ConnectionManager.Connections[oldConnectionName];
        dlg.ConnectionSettings = settings;
        DialogResult result = dlg.ShowDialog(this);
        if (result == DialogResult.OK)
        {
          settings = dlg.ConnectionSettings;
          ConnectionManager.AddConnection(settings);
          if (oldConnectionName != settings.Name)
          {
            ConnectionManager.RemoveConnection(oldConnectionName);
            NotifyConnectionsChanged();
          }
        }
      }
    }

    private void miConnectionsDelete_DropDownOpening(object sender, EventArgs e)
    {
      PopulateConnectionsMenu(miConnectionsDelete, new EventHandler(miConnectionDeleteItem_Click));
    }

    /// <summary>
    /// Asks for confirmation only when the name resolves to a connection. The tabs are refreshed
    /// only when RemoveConnection reports that it removed one.
    /// </summary>
    private void miConnectionDeleteItem_Click(object sender, EventArgs e)
    {
      string name = (sender as ToolStripMenuItem).Text;
      DatabaseConnection conn = ConnectionManager.GetConnection(name);
      if (conn != null)
      {
        DialogResult result = MessageBox.Show(this, "Do you want to delete this connection: " + name + "?",
          "Delete Connection", MessageBoxButtons.YesNo);
        if (result == DialogResult.Yes)
        {
          bool removed = ConnectionManager.RemoveConnection(name);
          if (removed)
          {
            NotifyConnectionsChanged();
          }
        }
      }
    }

    /// <summary>
    /// Any exception from the export is shown as an error box. The tabs are not refreshed, since
    /// exporting leaves the connection list unchanged.
    /// </summary>
    private void miConnectionsExport_Click(object sender, EventArgs e)
    {
      SaveFileDialog dlg = new SaveFileDialog();
      dlg.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
      DialogResult dlgResult = dlg.ShowDialog(this);
      if (dlgResult == DialogResult.OK)
      {
        try
        {
          ConnectionManager.ExportConnections(dlg.FileName);
        }
        catch (Exception ex)
        {
          MessageBox.Show(this, "Error exporting connections. " + ex.Message, "Export Error",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void miConnectionsImport_Click(object sender, EventArgs e)
    {
      ImportConnections();
    }

    /// <summary>
    /// The tabs are refreshed and success is reported only if the import returns without throwing.
    /// Otherwise the exception message is shown.
    /// </summary>
    void ImportConnections()
    {
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
      DialogResult dlgResult = dlg.ShowDialog(this);
      if (dlgResult == DialogResult.OK)
      {
        try
        {
          ConnectionManager.ImportConnections(dlg.FileName);
          NotifyConnectionsChanged();
          MessageBox.Show(this, "Connections successfully imported.", "Import Connections");
        }
        catch (Exception ex)
        {
          MessageBox.Show(this, "Error importing connections. " + ex.Message, "Import Error", 
            MessageBoxButtons.OK, MessageBoxIcon.Error); 
        }
      }
    }

    /// <summary>
    /// Assumes every tab page holds a BrowserControl as its first control.
    /// </summary>
    void NotifyConnectionsChanged()
    {
      foreach (TabPage tp in tabBrowsers.TabPages)
      {
        (tp.Controls[0] as Controls.BrowserControl).PopulateConnectionsList();
      }
    }

    private void miFileNewTab_Click(object sender, EventArgs e)
    {
      TabBrowsers.AddBrowserTab();
    }

    /// <summary>
    /// Does nothing when only one tab is open, so at least one tab always remains.
    /// </summary>
    private void miFileCloseTab_Click(object sender, EventArgs e)
    {
      if (TabBrowsers.TabPages.Count > 1)
      {
        TabBrowsers.RemoveBrowserTab();
      }
    }

    /// <summary>
    /// Walks backward because each removal shifts later indexes down. With three tabs and index 1
    /// selected, i=2 is removed, i=1 is kept and i=0 is removed. Each removed page is disposed.
    /// </summary>
    private void miCloseOtherTabs_Click(object sender, EventArgs e)
    {
      TabPage current = TabBrowsers.SelectedTab;
      for (int i = TabBrowsers.TabPages.Count - 1; i >= 0; i--)
      {
        TabPage tp = TabBrowsers.TabPages[i];
        if (tp != current)
        {
          TabBrowsers.TabPages.Remove(tp);
          tp.Dispose();
        }
      }
    }

    private void miPreferences_Click(object sender, EventArgs e)
    {
      using (OptionsDialog dlg = new OptionsDialog())
      {
        dlg.ShowDialog(this);
      }
    }

    private void miFileExit_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void miViewBack_Click(object sender, EventArgs e)
    {
      CurrentBrowser.NavigateBack();
    }

    private void miViewForward_Click(object sender, EventArgs e)
    {
      CurrentBrowser.NavigateForward();
    }

    private void miViewRefresh_Click(object sender, EventArgs e)
    {
      CurrentBrowser.RefreshCurrentView();
    }

    static void OpenPage(string target)
    {
      // Mono on Unix finds xdg-open for a page or an address but never runs it, so it is run here.
      if (Environment.OSVersion.Platform == PlatformID.Unix)
        Process.Start("xdg-open", target);
      else
        Process.Start(target);
    }

    private void miHelpContents_Click(object sender, EventArgs e)
    {
      OpenPage("DataSpotHelp.htm");
    }

    private void miHelpContact_Click(object sender, EventArgs e)
    {
      OpenPage("http://www.vendor-site.example/contact.html?subject=DataSpot");
    }

    private void miHelpEvmeVan_Click(object sender, EventArgs e)
    {
      OpenPage("http://www.vendor-site.example");
    }

    /// <summary>
    /// Uses a 3000 ms timeout, longer than the 1000 ms used at startup. Any failure is reported to
    /// the user.
    /// </summary>
    private void miHelpCheckUpdates_Click(object sender, EventArgs e)
    {
      try
      {
        VersionInfo version = GetVersionInfo(3000);
        if (version.NewerVersionAvailable)
        {
          string msg =
              string.Format("A newer version of DataSpot is available.\nYou have version: {0}\nLatest version: {1}\nWould you like to visit the DataSpot web site?)", version.InstalledVersion, version.LatestVersion);
          DialogResult result = MessageBox.Show(this, msg, "New Version Available", MessageBoxButtons.YesNo);
          if (result == DialogResult.Yes)
          {
            OpenPage("http://www.vendor-site.example/dataspot.html");
          }
        }
        else
        {
          MessageBox.Show("You have the latest version.");
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error getting latest version info." + Environment.NewLine + ex.Message);
      }
    }

    private void miHelpAbout_Click(object sender, EventArgs e)
    {
      using (AboutDialog dlg = new AboutDialog())
      {
        dlg.ShowDialog(this);
      }
    }

    void CheckShowWelcome()
    {
      if (ConnectionManager.Connections.Count == 0)
      {
        using (WelcomeDialog dlg = new WelcomeDialog())
        {
          DialogResult result = dlg.ShowDialog(this);
          if (result == DialogResult.Yes)
          {
            AddConnection();
          }
          else if (result == DialogResult.No)
          {
            ImportConnections();
          }
        }
      }
    }

    /// <summary>
    /// Skipped when reminders are off. Choosing Cancel turns them off, and that choice is stored at
    /// the next save on close. Every exception is ignored, so startup continues when the server
    /// cannot be reached.
    /// </summary>
    void CheckVersionAtStartup()
    {
      if (!Properties.Settings.Default.CheckNewVersion) return;
      try
      {
        VersionInfo version = GetVersionInfo(1000);
        if (version.NewerVersionAvailable)
        {
          string msg =
              string.Format("A newer version of DataSpot is available.\nYou have version: {0}\nLatest version: {1}\nWould you like to visit the DataSpot web site?\n(Click cancel to not be reminded again.)", version.InstalledVersion, version.LatestVersion);
          DialogResult result = MessageBox.Show(this, msg, "New Version Available", MessageBoxButtons.YesNoCancel);
          if (result == DialogResult.Yes)
          {
            OpenPage("http://www.vendor-site.example/Dataspot.html");
          }
          else if (result == DialogResult.Cancel)
          {
            Properties.Settings.Default.CheckNewVersion = false;
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Holds the installed and latest version strings. NewerVersionAvailable compares them as
    /// Version values when both parse, so "1.10.0" is newer than "1.9.0". Otherwise it falls back
    /// to String.CompareTo, under which "1.10" sorts before "1.9".
    /// </summary>
    private class VersionInfo
    {
      public string InstalledVersion { get; set; }
      public string LatestVersion { get; set; }
      public bool NewerVersionAvailable
      {
        get
        {
          Version latest;
          Version installed;
          if (Version.TryParse(LatestVersion, out latest) && Version.TryParse(InstalledVersion, out installed))
          {
            return latest > installed;
          }
          return LatestVersion.CompareTo(InstalledVersion) > 0;
        }
      }
    }

    /// <summary>
    /// The timeout is in milliseconds and covers the whole request. ReadElementString returns the
    /// text of the expected "dataspot" element and throws if the reader is positioned on another
    /// element. Network and XML errors go to the caller. The installed version comes from
    /// AboutDialog.AssemblyVersion.
    /// </summary>
    private VersionInfo GetVersionInfo(int timeout = 1000)
    {
      WebRequest request = WebRequest.Create("http://www.vendor-site.example/apps/dataspot/latestVersion.xml");
      request.Timeout = timeout;
      VersionInfo version = new VersionInfo();
      version.InstalledVersion = AboutDialog.AssemblyVersion;
      using (WebResponse resp = request.GetResponse())
      {
        XmlReader reader = XmlReader.Create(resp.GetResponseStream());
        version.LatestVersion = reader.ReadElementString("dataspot");
        reader.Close();
      }
      return version;
    }
  }


}
