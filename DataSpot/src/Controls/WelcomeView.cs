/*
 * A placeholder view with a single label telling the user to add or choose a connection;
 * RefreshView is empty because there is nothing to load.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DataSpot.Controls
{
    /// <summary>
    /// Shown by a browser that has no connection.
    /// </summary>
    public class WelcomeView : BrowserViewControl
    {
        public const string ViewName = "viewWelcome";

        public WelcomeView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return "Welcome"; }
        }

        public override void RefreshView()
        {
        }

        private Label lblWelcome;

        private void InitializeComponent()
        {
            lblWelcome = new Label();
            SuspendLayout();
            // lblWelcome
            lblWelcome.AutoSize = true;
            lblWelcome.Location = new Point(12, 12);
            lblWelcome.Name = "lblWelcome";
            lblWelcome.Text = "Add a connection (Connections > Add), or pick one from the list above, to start browsing.";
            // WelcomeView
            Controls.Add(lblWelcome);
            Name = "WelcomeView";
            Size = new Size(429, 244);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
