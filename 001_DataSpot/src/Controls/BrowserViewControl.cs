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

        private void ShowStatus(string message, StatusImage image)
        {
            StatusMessage = message;
            StatusImage = image;
            Browser.ShowViewStatus(this);
        }
    }
}
