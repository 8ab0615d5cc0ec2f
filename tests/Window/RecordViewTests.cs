/*
 * Drives the table rows and table record views on a browser over the test vendor's data. Each test
 * sets controls or raises grid events the way a user would, then checks grid cells, labels, titles
 * and status text. Actions that navigate replace the browser's CurrentView, so the tests read it
 * again afterwards. Each test builds its own browser, so the tests share no state.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataSpot.Controls;
using DataSpot.Data.Entities;
using Xunit;

namespace DataSpot.Tests.Window
{
    public class RecordViewTests
    {
        /// <summary>
        /// Returns the given column of every row of the named grid as strings. A cell whose Value
        /// is null makes ToString throw.
        /// </summary>
        static string[] Cells(Control view, string grid, int column)
        {
            return Gui.Find<DataGridView>(view, grid).Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[column].Value.ToString()).ToArray();
        }

        // Raises a grid event the way a mouse action on the grid does.
        static void Raise(Control view, string grid, string method, EventArgs e)
        {
            // NonPublic | Instance is what finds the protected On... handlers. A misspelt name
            // gives a null MethodInfo, so Invoke throws NullReferenceException.
            typeof(DataGridView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Gui.Find<DataGridView>(view, grid), new object[] { e });
        }

        [Fact]
        public void RowsFilteredAndSorted()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            browser.NavigateToTableRows("dbo.Email");
            var view = browser.CurrentView;
            // Column, operator and value must all be set before btnAddFilter is clicked.
            Gui.Find<ComboBox>(view, "cboColumn").SelectedItem = "EmailAddress";
            Gui.Find<ComboBox>(view, "cboOperator").SelectedItem = "LIKE";
            Gui.Find<TextBox>(view, "txtValue").Text = "C%";
            Gui.Find<Button>(view, "btnAddFilter").PerformClick();
            // The filter label shows the value in single quotes.
            Assert.Equal("EmailAddress LIKE 'C%'", Gui.Find<Label>(view, "lblFilter").Text);
            // Column 0 holds the first table column, so only rows 3 and 5 pass the filter.
            Assert.Equal(new[] { "3", "5" }, Cells(view, "gvwRows", 0));
            // Row index -1 marks a click on the header of column 0.
            var header = new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Raise(view, "gvwRows", "OnColumnHeaderMouseClick", header);
            // A second click on the same header reverses the order, which the next assertion
            // checks as 5 then 3.
            Raise(view, "gvwRows", "OnColumnHeaderMouseClick", header);
            Assert.Equal(new[] { "5", "3" }, Cells(view, "gvwRows", 0));
            Gui.Find<Button>(view, "btnClearFilter").PerformClick();
            // Clearing the filter brings back all six rows.
            Assert.Equal("6 rows", view.RowStatusMessage);
        }

        [Fact]
        public void ForeignKeyCellToolTipAndRecord()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            browser.NavigateToTableRows("dbo.Email");
            var view = browser.CurrentView;
            // Mono never raises CellToolTipTextNeeded itself; its event args take (text, row, column).
            var tip = (DataGridViewCellToolTipTextNeededEventArgs)Activator.CreateInstance(typeof(DataGridViewCellToolTipTextNeededEventArgs),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { "", 5, 1 }, null);
            // Row 5, column 1 is a foreign key cell, so the view fills ToolTipText with the
            // referenced row.
            Raise(view, "gvwRows", "OnCellToolTipTextNeeded", tip);
            // The trailing empty string shows that the tooltip text ends with a newline.
            Assert.Equal(new[] { "Reference: dbo.Contact.ContactID", "-------------------------", "ContactID: 1", "FirstName: Alex", "LastName: Rivera", "" },
                tip.ToolTipText.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            // The arguments are (column, row), the same cell as the tooltip, which opens the
            // referenced record.
            Raise(view, "gvwRows", "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 5));
            Assert.Equal("Table Record: dbo.Contact", browser.CurrentView.Title);
            // Column 1 of gvwRecord holds values, and column 0 holds column names.
            Assert.Equal(new[] { "1", "Alex", "Rivera" }, Cells(browser.CurrentView, "gvwRecord", 1));
        }

        [Fact]
        public void RecordForeignKeyOpensReferencedRecord()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            browser.NavigateToTableRecord("dbo.Email", "6");
            // Row 1 of the record grid is the ContactFK column of dbo.Email.
            Raise(browser.CurrentView, "gvwRecord", "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 1));
            Assert.Equal(new[] { "1", "Alex", "Rivera" }, Cells(browser.CurrentView, "gvwRecord", 1));
        }

        [Fact]
        public void RecordReferenceOpensFilteredRows()
        {
            var browser = Gui.Browser(Gui.TestVendor());
            browser.NavigateToTableRows("dbo.Contact");
            // Double-clicking a Contact row opens that row as a record view.
            Raise(browser.CurrentView, "gvwRows", "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
            var record = browser.CurrentView;
            Assert.Equal(new[] { "ContactID", "FirstName", "LastName" }, Cells(record, "gvwRecord", 0));
            var references = Gui.Find<ComboBox>(record, "cboReferences");
            // Choosing a reference navigates to the rows of the referencing table.
            references.SelectedItem = references.Items.OfType<TableForeignKey>().Single(fk => fk.FkTableName == "Email");
            // The cast throws if selecting the reference did not navigate.
            var rows = (TableRowsView)browser.CurrentView;
            Assert.Equal("dbo.Email", rows.TableName);
            Assert.Equal("ContactFK = 1", string.Join(";", rows.Filters.Select(f => f.ColumnName + " " + f.Operator + " " + f.FilterValue)));
            Assert.Equal(new[] { "1", "6" }, Cells(rows, "gvwRows", 0));
        }
    }
}
