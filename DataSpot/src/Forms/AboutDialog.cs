/*
 * Shows the program name and the executing assembly's version, set in the constructor once
 * InitializeComponent has created the label. OK is both accept and cancel button, so Enter and Esc
 * close the dialog.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DataSpot.Forms
{
    /// <summary>
    /// The program's name and version; the version is the one the update check compares.
    /// </summary>
    public class AboutDialog : Form
    {
        public AboutDialog()
        {
            InitializeComponent();
            lblVersion.Text = "Version " + AssemblyVersion;
        }

        public static string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        private Label lblName;
        private Label lblVersion;
        private Button btnOK;

        private void InitializeComponent()
        {
            lblName = new Label();
            lblVersion = new Label();
            btnOK = new Button();
            SuspendLayout();
            // lblName
            lblName.AutoSize = true;
            lblName.Font = new Font(Font, FontStyle.Bold);
            lblName.Location = new Point(12, 12);
            lblName.Name = "lblName";
            lblName.Text = "DataSpot";
            // lblVersion
            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(12, 36);
            lblVersion.Name = "lblVersion";
            // btnOK
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(157, 64);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            // AboutDialog
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(244, 99);
            Controls.Add(lblName);
            Controls.Add(lblVersion);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "About DataSpot";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
