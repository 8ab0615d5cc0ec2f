/*
 * Covers the table list, table columns, find-column, script menu and SQL editor views. Most tests
 * use the test vendor's tables. The SQL editor tests run queries against the MySql test server.
 * Each test reads grids through the same Cells helper, and it checks the title or the view type to
 * see where a double-click or menu item navigated.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataSpot.Controls;
using DataSpot.Tests.MySql;
using Xunit;

namespace DataSpot.Tests.Window
{
    public class TableViewTests
    {
        /// <summary>
        /// Returns the given column of every row of the named grid as strings. A null cell Value
        /// throws.
        /// </summary>
        static string[] Cells(Control view, string grid, int column)
        {
            return Gui.Find<DataGridView>(view, grid).Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[column].Value.ToString()).ToArray();
        }

        [Fact]
        public void TableListFilter()
        {
            // A new browser opens on the table list.
            var view = Gui.Browser(Gui.TestVendor()).CurrentView;
            Gui.Find<TextBox>(view, "txtFilter").Text = "e";
            view.RefreshView();
            // With starts-with on, "e" matches only Email, so the match ignores case.
            Assert.Equal(new[] { "Email" }, Cells(view, "gvwTables", 1));
            // Unchecking re-filters at once, with no RefreshView, and matches "e" anywhere in the
            // name.
            Gui.Find<CheckBox>(view, "cbStartsWith").Checked = false;
            Assert.Equal(new[] { "Address", "Email", "Phone" }, Cells(view, "gvwTables", 1));
        }

        [Fact]
        public void TableColumnsWithKeys()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            browser.NavigateToTableColumns("dbo.Email");
            var grid = Gui.Find<TableColumnsGridView>(browser.CurrentView, "gvwColumns");
            Assert.Equal(new[] { "EmailID", "ContactFK", "EmailAddress" }, Cells(browser.CurrentView, "gvwColumns", 0));
            // Columns 1 to 3 of row 2, the EmailAddress row.
            Assert.Equal(new[] { "varchar", "100", "False" }, Enumerable.Range(1, 3).Select(c => grid[c, 2].Value.ToString()));
            Assert.True(grid.IsPrimaryKeyRow(0));
            Assert.True(grid.IsForeignKeyRow(1));
            Assert.False(grid.IsPrimaryKeyRow(2) || grid.IsForeignKeyRow(2));
        }

        [Fact]
        public void FindColumnOpensTableColumns()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            browser.NavigateTo(FindColumnView.ViewName);
            var view = browser.CurrentView;
            Gui.Find<TextBox>(view, "txtFilter").Text = "contactf";
            view.RefreshView();
            // "contactf" matches ContactFK in three tables, and column 1 lists the table names.
            Assert.Equal(new[] { "Address", "Email", "Phone" }, Cells(view, "gvwColumns", 1));
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Gui.Find<DataGridView>(view, "gvwColumns"), new object[] { new DataGridViewCellEventArgs(2, 1) });
            Assert.Equal("Columns: dbo.Email", browser.CurrentView.Title);
        }

        [Fact]
        public void ScriptsOpenSqlEditor()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            var list = browser.CurrentView;
            // Show all lists every table, and row 1 is dbo.Contact.
            Gui.Find<Button>(list, "btnShowAll").PerformClick();
            var grid = Gui.Find<DataGridView>(list, "gvwTables");
            var scripts = new[,] {
                { "miScriptSelect", "SELECT [ContactID]" }, { "miScriptInsert", "INSERT INTO dbo.Contact (" },
                { "miScriptUpdate", "UPDATE dbo.Contact SET" }, { "miScriptDelete", "DELETE FROM dbo.Contact WHERE [ContactID] = 0" } };
            for (int i = 0; i < 4; i++)
            {
                // The selection is reset before each menu item so that every script is built for
                // dbo.Contact.
                grid.ClearSelection();
                grid[1, 1].Selected = true;
                // The menu item is looked up by its name.
                grid.ContextMenuStrip.Items[scripts[i, 0]].PerformClick();
                // Each script item replaces CurrentView with a SQL editor holding the script.
                Assert.StartsWith(scripts[i, 1], ((SqlEditorView)browser.CurrentView).SQLText);
            }
        }

        [Fact]
        public void SqlEditorShowsResult()
        {
            var browser = Gui.Browser(MySqlTestServer.Settings);
            browser.NavigateToSqlEditor("SELECT name FROM customer ORDER BY id");
            Gui.Find<Button>(browser.CurrentView, "btnExecute").PerformClick();
            // Column 0 of gvwResults is the name column selected by the query.
            Assert.Equal(new[] { "Ann", "Bob", "Cy" }, Cells(browser.CurrentView, "gvwResults", 0));
            Assert.Equal("3 rows", browser.CurrentView.RowStatusMessage);
            // An UPDATE returns no table: no rows.
            ((SqlEditorView)browser.CurrentView).SQLText = "UPDATE customer SET name = name WHERE id = 0";
            Gui.Find<Button>(browser.CurrentView, "btnExecute").PerformClick();
            Assert.Empty(Gui.Find<DataGridView>(browser.CurrentView, "gvwResults").Rows);
            Assert.Equal("0 rows", browser.CurrentView.RowStatusMessage);
        }

        [Fact]
        public void SqlEditorShowsError()
        {
            var browser = Gui.Browser(MySqlTestServer.Settings);
            browser.NavigateToSqlEditor("SELECT nope FROM customer");
            // Clicking execute on a bad column shows exactly one dialog, captioned "SQL Error".
            var captions = Gui.Dialogs(() => Gui.Find<Button>(browser.CurrentView, "btnExecute").PerformClick());
            Assert.Equal(new[] { "SQL Error" }, captions);
            // The status message includes the server's error, which names the unknown column.
            Assert.Contains("nope", browser.CurrentView.StatusMessage);
        }
    }
}
