/*
 * Drives MainForm on the display through the Gui helpers: startup, connection dialogs, tabs, view
 * history, saved window bounds and the help menu. ConnectionManager's connections and
 * Properties.Settings.Default are static and persist between tests. For that reason Gui's assembly
 * attribute runs the tests one at a time, and some tests reset that state first. Every show or
 * action that may open a modal dialog runs inside Gui.Dialogs, which answers the dialog so the
 * test does not block. Menu items are clicked by name through Click.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataSpot.Controls;
using DataSpot.Forms;
using DataSpot.Util;
using Xunit;

namespace DataSpot.Tests.Window
{
    /// <summary>
    /// The main window, its menus and the saved settings.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Show runs inside Dialogs, so any dialog opened at startup, such as the first-start
        /// welcome, is cancelled.
        /// </summary>
        static MainForm Start()
        {
            var main = new MainForm();
            Gui.Dialogs(main.Show);
            return main;
        }

        /// <summary>
        /// Each tab page holds its browser as its first control.
        /// </summary>
        static BrowserControl CurrentBrowser(MainForm main)
        {
            return (BrowserControl)main.TabBrowsers.SelectedTab.Controls[0];
        }

        /// <summary>
        /// Searches the top-level items and the first level of each menu's drop-down. Single throws
        /// if the name is absent or appears twice.
        /// </summary>
        static void Click(ToolStrip strip, string item)
        {
            // The main menu's items stand one level down, in each menu's drop-down.
            strip.Items.Cast<ToolStripItem>().Concat(strip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()))
                .Single(i => i.Name == item).PerformClick();
        }

        [Fact]
        public void FirstStartShowsWelcome()
        {
            // With no saved connection and none selected, startup acts as a first start: exactly
            // one dialog, captioned Welcome, and one tab showing WelcomeView.
            ConnectionManager.Connections.Clear();
            ConnectionManager.SelectConnection("");
            var main = new MainForm();
            var dialogs = Gui.Dialogs(main.Show);
            Assert.Equal(new[] { "Welcome" }, dialogs);
            Assert.Equal(1, main.TabBrowsers.TabCount);
            Assert.IsType<WelcomeView>(CurrentBrowser(main).CurrentView);
            main.Close();
        }

        [Fact]
        public void AddEditDeleteExportImportConnections()
        {
            var main = Start();
            // The name is the connection's key: OK with an empty one is refused with a message, and
            // the dialog stays open with what was typed.
            var captions = Gui.Dialogs(() => main.AddConnection(), dlg =>
            {
                // Any other modal form, here the message about the empty name, is answered OK.
                var adding = dlg as ConnectionDialog;
                if (adding == null)
                {
                    dlg.DialogResult = DialogResult.OK;
                    return;
                }
                adding.ConnectionSettings = Gui.TestVendor("");
                // BeginInvoke lets the clicks run after the dialog's modal loop has started. The
                // first click with an empty name raises the message; the second click, after the
                // name is typed, saves the connection. That sequence gives the captions Add
                // Connection, then Connection.
                adding.BeginInvoke((Action)delegate
                {
                    adding.AcceptButton.PerformClick();
                    Gui.Find<TextBox>(adding, "txtName").Text = "first";
                    // On a timer, so that the dialog's own loop first has its turn to close.
                    var later = new Timer { Interval = 100 };
                    later.Tick += delegate { later.Dispose(); adding.AcceptButton.PerformClick(); };
                    later.Start();
                });
            });
            Assert.Equal(new[] { "Add Connection", "Connection" }, captions);
            Assert.Equal(DataSpot.Data.DatabaseVendor.Test, ConnectionManager.Connections["first"].Vendor);

            // The handler takes the connection name from the sender's text. Renaming in the dialog
            // moves the entry to the new key.
            Gui.Dialogs(() => Gui.Call(main, "miConnectionEditItem_Click", new ToolStripMenuItem("first"), EventArgs.Empty), dlg =>
            {
                var settings = ((ConnectionDialog)dlg).ConnectionSettings;
                settings.Name = "renamed";
                ((ConnectionDialog)dlg).ConnectionSettings = settings;
                dlg.DialogResult = DialogResult.OK;
            });
            Assert.False(ConnectionManager.Connections.ContainsKey("first"));
            Assert.True(ConnectionManager.Connections.ContainsKey("renamed"));

            // The export comes before the delete, so the file still holds "renamed" for the
            // imports below.
            string file = Path.GetTempFileName();
            ConnectionManager.ExportConnections(file);
            // The delete confirmation is answered Yes.
            Gui.Dialogs(() => Gui.Call(main, "miConnectionDeleteItem_Click", new ToolStripMenuItem("renamed"), EventArgs.Empty),
                dlg => dlg.DialogResult = DialogResult.Yes);
            Assert.False(ConnectionManager.Connections.ContainsKey("renamed"));

            var kept = Gui.TestVendor("renamed");
            kept.Server = "kept";
            ConnectionManager.AddConnection(Gui.TestVendor("other"));
            ConnectionManager.RemoveConnection("other");
            // The import puts the deleted entry back. The second import leaves the existing entry
            // with the same name alone, so its Server stays "kept".
            ConnectionManager.ImportConnections(file);
            Assert.True(ConnectionManager.Connections.ContainsKey("renamed"));
            ConnectionManager.Connections["renamed"] = kept;
            ConnectionManager.ImportConnections(file);
            Assert.Equal("kept", ConnectionManager.Connections["renamed"].Server);

            // A file that is not a connection export makes the import throw.
            File.WriteAllText(file, "not a connection file");
            Assert.ThrowsAny<Exception>(() => ConnectionManager.ImportConnections(file));
            main.Close();
        }

        [Fact]
        public void ConnectionAndPasswordOutliveRestart()
        {
            // Reloading the settings reads the saved store again, so the password, with its ';',
            // must come back from what was stored.
            var settings = Gui.TestVendor("saved");
            settings.Password = "pa;ss";
            ConnectionManager.AddConnection(settings);
            Properties.Settings.Default.Reload();
            Assert.Equal("pa;ss", ConnectionManager.Connections["saved"].Password);
        }

        [Fact]
        public void NewCloseAndCloseOtherTabs()
        {
            // Closing the only tab leaves one tab. Two new tabs, one from the menu and one from
            // the tab context menu, make three.
            var main = Start();
            Click(main.MainMenuStrip, "miFileCloseTab");
            Assert.Equal(1, main.TabBrowsers.TabCount);
            Click(main.MainMenuStrip, "miFileNewTab");
            Click(main.TabBrowsers.ContextMenuStrip, "miNewTab");
            Assert.Equal(3, main.TabBrowsers.TabCount);
            // Closing the selected tab shows a neighbour's browser, also with the focus in the page.
            Gui.Find<TreeView>(main.TabBrowsers.SelectedTab, "tvNav").Focus();
            Click(main.TabBrowsers.ContextMenuStrip, "miCloseTab");
            Assert.Equal(2, main.TabBrowsers.TabCount);
            // With the first page selected, closing it selects the page that followed, and that
            // page must be visible.
            main.TabBrowsers.SelectedIndex = 0;
            var kept = main.TabBrowsers.TabPages[1];
            Click(main.MainMenuStrip, "miFileCloseTab");
            Assert.Same(kept, main.TabBrowsers.SelectedTab);
            Assert.True(kept.Visible);
            Click(main.MainMenuStrip, "miFileNewTab");
            main.TabBrowsers.SelectedIndex = 0;
            // The first page is the kept one, and closing the others leaves only that page.
            Click(main.TabBrowsers.ContextMenuStrip, "miCloseOtherTabs");
            Assert.Equal(new[] { kept }, main.TabBrowsers.TabPages.Cast<TabPage>());
            main.Close();
        }

        [Fact]
        public void BackForwardAndRefresh()
        {
            // The selected connection opens in the first tab, and the tab text follows the current
            // view's title.
            ConnectionManager.AddConnection(Gui.TestVendor());
            ConnectionManager.SelectConnection("sample");
            var main = Start();
            var browser = CurrentBrowser(main);
            Assert.Equal("sample", browser.Connection.Name);
            var list = browser.CurrentView;
            browser.NavigateToTableColumns("dbo.Contact");
            var columns = browser.CurrentView;
            Assert.Equal(columns.Title, main.TabBrowsers.SelectedTab.Text);
            Click(main.MainMenuStrip, "miViewBack");
            Assert.Same(list, browser.CurrentView);
            Assert.Equal(list.Title, main.TabBrowsers.SelectedTab.Text);
            Click(main.MainMenuStrip, "miViewForward");
            Assert.Same(columns, browser.CurrentView);
            var grid = Gui.Find<DataGridView>(columns, "gvwColumns");
            // Refresh reloads the grid from the view: three rows, one per Contact column.
            grid.DataSource = null;
            Click(main.MainMenuStrip, "miViewRefresh");
            Assert.Equal(3, grid.Rows.Count);

            // A click on a tree node opens its view once, also when the node is already selected.
            var tree = Gui.Find<TreeView>(browser, "tvNav");
            var tables = tree.Nodes["nodeTableList"];
            var click = new MouseEventArgs(MouseButtons.Left, 1, tables.Bounds.X + 2, tables.Bounds.Y + 2, 0);
            for (int i = 0; i < 2; i++)
            {
                // The tree's protected mouse handlers are called directly, at a point inside the
                // node's bounds.
                Gui.Call(tree, "OnMouseDown", click);
                Gui.Call(tree, "OnMouseUp", click);
                Assert.IsType<TableListView>(browser.CurrentView);
            }
            // Two steps back pass the two table-list views the clicks opened and reach the columns
            // view. So each click added one history entry.
            Click(main.MainMenuStrip, "miViewBack");
            Click(main.MainMenuStrip, "miViewBack");
            Assert.Same(columns, browser.CurrentView);
            main.Close();
        }

        [Fact]
        public void ClosingSavesWindowStateForNextStart()
        {
            var main = Start();
            // Closing saves the bounds. After Reload, a new window reads them back.
            main.DesktopBounds = new Rectangle(40, 50, 700, 450);
            main.Close();
            Properties.Settings.Default.Reload();
            main = Start();
            Assert.Equal(new Rectangle(40, 50, 700, 450), main.DesktopBounds);
            main.Close();
        }

        [Fact]
        public void HelpContentsHandsHelpPageToDesktop()
        {
            // A stand-in xdg-open, first on PATH, records what it is handed.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The script writes to a .part file and then renames it, so the file appears only when
            // it is complete. PATH puts the folder first and is restored in finally, even if
            // startup fails.
            Directory.CreateDirectory(folder);
            string opened = Path.Combine(folder, "opened");
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$@\" > " + opened + ".part && mv " + opened + ".part " + opened + "\n");
            Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                var main = Start();
                Click(main.MainMenuStrip, "miHelpContents");
                main.Close();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // The menu hands the file over in a separate process, so the test polls up to 100
            // times at 50 ms, about five seconds.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                System.Threading.Thread.Sleep(50);
            // The program hands over the bare file name. The help page lies next to the program's
            // assembly.
            Assert.Equal("DataSpotHelp.htm", File.ReadAllText(opened).Trim());
            string program = Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
            Assert.Contains("<h1>DataSpot</h1>", File.ReadAllText(Path.Combine(program, "DataSpotHelp.htm")));
        }
    }
}
