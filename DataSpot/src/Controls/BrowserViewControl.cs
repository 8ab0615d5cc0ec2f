using System;
using System.Data;
using System.Windows.Forms;
using DataSpot.Data;

namespace DataSpot.Controls
{
    /// <summary>
    /// A view shown in a browser. Each view keeps its own status, which the browser shows while
    /// the view is current.
    /// </summary>
    public abstract class BrowserViewControl : UserControl
    {
        private string _rowStatusMessage = "";
        private Timer _filterTimer;
        private string _filterValue = "";

        public BrowserViewControl(BrowserControl browser)
        {
            Browser = browser;
            StatusMessage = "";
        }

        public BrowserControl Browser { get; private set; }

        public DatabaseConnection Connection
        {
            get { return Browser.Connection; }
        }

        public abstract string Title { get; }

        public abstract void RefreshView();

        public string StatusMessage { get; private set; }

        public StatusImage StatusImage { get; private set; }

        public string RowStatusMessage
        {
            get { return _rowStatusMessage; }
            set
            {
                _rowStatusMessage = value;
                Browser.ShowViewStatus(this);
            }
        }

        public void ShowStatus(string message)
        {
            ShowStatus(message, StatusImage.None);
        }

        public void ShowError(string message)
        {
            ShowStatus(message, StatusImage.Error);
        }

        /// <summary>
        /// A query that failed, whatever the vendor threw: its message in the status and in a
        /// message box, and the program goes on.
        /// </summary>
        protected void ShowQueryError(Exception ex)
        {
            ShowError(ex.Message);
            MessageBox.Show(this, ex.Message, "SQL Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Runs a query with the wait cursor and "Retrieving data..." in the status, then "Ready";
        /// a failure is shown as a query error.
        /// </summary>
        protected void RunQuery(Action query)
        {
            Cursor.Current = Cursors.WaitCursor;
            ShowStatus("Retrieving data...");
            try
            {
                query();
                ShowStatus("Ready");
            }
            catch (Exception ex)
            {
                ShowQueryError(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the first table of a query's result and its row count; a result with no table,
        /// such as an UPDATE's, shows no rows.
        /// </summary>
        protected void ShowResult(DataGridView grid, DataSet result)
        {
            DataTable table = result.Tables.Count > 0 ? result.Tables[0] : null;
            grid.DataSource = table;
            RowStatusMessage = (table != null ? table.Rows.Count : 0) + " rows";
        }

        /// <summary>
        /// Calls bind once the box's text has stayed the same over one 250 ms tick, so that a
        /// filter queries after typing pauses, not on every keystroke, as SProcListView's does.
        /// </summary>
        protected void BindWhenTypingPauses(TextBox box, Action bind)
        {
            if (_filterTimer == null)
            {
                _filterTimer = new Timer();
                _filterTimer.Interval = 250;
                _filterTimer.Tick += delegate
                {
                    if (_filterValue != box.Text)
                    {
                        _filterValue = box.Text;
                    }
                    else
                    {
                        _filterTimer.Stop();
                        bind();
                    }
                };
            }

            _filterTimer.Start();
        }

        private void ShowStatus(string message, StatusImage image)
        {
            StatusMessage = message;
            StatusImage = image;
            Browser.ShowViewStatus(this);
        }
    }
}
