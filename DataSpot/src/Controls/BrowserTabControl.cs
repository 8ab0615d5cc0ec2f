using System.Windows.Forms;

namespace DataSpot.Controls
{
    /// <summary>
    /// Tabs that each hold a BrowserControl as their first control.
    /// </summary>
    public class BrowserTabControl : TabControl
    {
        public void AddBrowserTab()
        {
            TabPage page = new TabPage("DataSpot");
            page.Controls.Add(new BrowserControl() { Dock = DockStyle.Fill });
            TabPages.Add(page);
            SelectedTab = page;
        }

        public void RemoveBrowserTab()
        {
            TabPage page = SelectedTab;
            TabPages.Remove(page);
            page.Dispose();
        }
    }
}
