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
            // Mono removes the selected page without showing another: select a neighbour first.
            SelectedIndex = SelectedIndex < TabCount - 1 ? SelectedIndex + 1 : SelectedIndex - 1;
            TabPages.Remove(page);
            page.Dispose();
        }
    }
}
