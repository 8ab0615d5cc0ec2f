/*
 * Exercises the stored procedure and function views: listing by name, showing source, executing
 * and searching body text. Each theory runs once for a procedure view and once for a function view
 * against the MySql test server. The last test uses the test vendor instead. Open and every action
 * that may query the server go through Run, so an error dialog fails the test and does not block
 * it.
 */
using System;
using System.Windows.Forms;
using DataSpot.Controls;
using DataSpot.Tests.MySql;
using Xunit;

namespace DataSpot.Tests.Window
{
    /// <summary>
    /// The stored procedure and function views over the MySql test schema's customer_orders and
    /// order_count.
    /// </summary>
    public class RoutineViewTests
    {
        /// <summary>
        /// props go straight to NavigateTo, for example the schema-qualified routine name.
        /// </summary>
        private static BrowserViewControl Open(string viewName, params object[] props)
        {
            var browser = Gui.Browser(MySqlTestServer.Settings);
            // Navigation may already query the server, so it runs inside Run too.
            Run(() => browser.NavigateTo(viewName, props));
            return browser.CurrentView;
        }

        // Fails on any dialog, such as the "SQL Error" message box, instead of hanging.
        private static void Run(Action action)
        {
            // Gui.Dialogs returns the captions of the dialogs shown while the action runs, and the
            // assertion passes only if there are none.
            Assert.Empty(Gui.Dialogs(action));
        }

        [Theory]
        [InlineData("nodeSprocList", "customer", "customer_orders")]
        [InlineData("nodeFnList", "order", "order_count")]
        public void ListFiltersByName(string viewName, string filter, string expected)
        {
            var view = Open(viewName);
            Gui.Find<TextBox>(view, "txtFilter").Text = filter;
            // The filter text takes effect only on refresh.
            Run(view.RefreshView);

            // The procedure list and the function list both use a grid named gvwSprocs.
            var grid = Gui.Find<DataGridView>(view, "gvwSprocs");
            Assert.Equal(1, grid.Rows.Count);
            // Indexing is [column, row]: column 1 holds the routine name and column 0 the schema.
            Assert.Equal(expected, grid[1, 0].Value);
        }

        [Theory]
        [InlineData("nodeSprocView", "dataspot_test.customer_orders", "proc_body_marker")]
        [InlineData("nodeFnView", "dataspot_test.order_count", "func_body_marker")]
        public void SourceShowsDefinition(string viewName, string name, string marker)
        {
            var view = Open(viewName, name);

            Assert.Contains(marker, Gui.Find<TextBox>(view, "txtSource").Text);
        }

        [Theory]
        [InlineData("nodeSprocExec", "dataspot_test.customer_orders", "2 rows", "10")]
        [InlineData("nodeFnExec", "dataspot_test.order_count", "1 rows", "2")]
        public void ExecuteShowsParametersAndResult(string viewName, string name, string rowStatus, string first)
        {
            var view = Open(viewName, name);
            var parameters = Gui.Find<DataGridView>(view, "gvwParameters");
            // Only the last parameter row is checked, the cust parameter of type int.
            var last = parameters.Rows[parameters.Rows.Count - 1];
            Assert.Equal("cust", last.Cells[0].Value);
            Assert.Equal("int", last.Cells[1].Value);

            // "1" is passed as the value of cust.
            Gui.Find<TextBox>(view, "txtParameters").Text = "1";
            Run(Gui.Find<Button>(view, "btnExecute").PerformClick);

            // Convert.ToString lets a numeric result cell be compared as text.
            Assert.Equal(first, Convert.ToString(Gui.Find<DataGridView>(view, "gvwResults")[0, 0].Value));
            // The status says "1 rows" as well, with no singular form.
            Assert.Equal(rowStatus, view.RowStatusMessage);
        }

        [Theory]
        [InlineData("nodeSprocSearch", "proc_body_marker", "customer_orders")]
        [InlineData("nodeFnSearch", "func_body_marker", "order_count")]
        public void SearchFindsBodyText(string viewName, string search, string expected)
        {
            var view = Open(viewName);
            Gui.Find<TextBox>(view, "txtSearch").Text = search;
            Run(Gui.Find<Button>(view, "btnSearch").PerformClick);

            var grid = Gui.Find<DataGridView>(view, "gvwSprocs");
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("dataspot_test", grid[0, 0].Value);
            Assert.Equal(expected, grid[1, 0].Value);
        }

        [Fact]
        public void SearchOnTestVendorIsEmpty()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            // Navigation runs outside Run, since the test vendor is not expected to query a
            // server.
            browser.NavigateTo("nodeSprocSearch");
            var view = browser.CurrentView;
            Gui.Find<TextBox>(view, "txtSearch").Text = "Contact";
            Run(Gui.Find<Button>(view, "btnSearch").PerformClick);

            Assert.Equal(0, Gui.Find<DataGridView>(view, "gvwSprocs").Rows.Count);
            // An empty search still sets the status, using the word procs.
            Assert.Equal("0 procs", view.RowStatusMessage);
        }
    }
}
