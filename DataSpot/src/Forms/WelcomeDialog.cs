/*
 * Reports the choice only through the DialogResult its buttons set; Enter picks the add button and
 * Esc the close button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DataSpot.Forms
{
    /// <summary>
    /// Shown at start while no connection is saved: Yes adds a connection, No imports
    /// connections, Cancel closes.
    /// </summary>
    public class WelcomeDialog : Form
    {
        public WelcomeDialog()
        {
            InitializeComponent();
        }

        private Label lblWelcome;
        private Button btnAdd;
        private Button btnImport;
        private Button btnClose;

        private void InitializeComponent()
        {
            lblWelcome = new Label();
            btnAdd = new Button();
            btnImport = new Button();
            btnClose = new Button();
            SuspendLayout();
            // lblWelcome
            lblWelcome.Location = new Point(12, 12);
            lblWelcome.Name = "lblWelcome";
            lblWelcome.Size = new Size(330, 40);
            lblWelcome.Text = "Welcome to DataSpot. There are no saved connections yet: add a connection, or import connections exported before.";
            // btnAdd
            btnAdd.DialogResult = DialogResult.Yes;
            btnAdd.Location = new Point(12, 60);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(110, 23);
            btnAdd.TabIndex = 0;
            btnAdd.Text = "Add Connection";
            // btnImport
            btnImport.DialogResult = DialogResult.No;
            btnImport.Location = new Point(128, 60);
            btnImport.Name = "btnImport";
            btnImport.Size = new Size(120, 23);
            btnImport.TabIndex = 1;
            btnImport.Text = "Import Connections";
            // btnClose
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(267, 60);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 2;
            btnClose.Text = "Close";
            // WelcomeDialog
            AcceptButton = btnAdd;
            CancelButton = btnClose;
            ClientSize = new Size(354, 95);
            Controls.Add(lblWelcome);
            Controls.Add(btnAdd);
            Controls.Add(btnImport);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WelcomeDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Welcome";
            ResumeLayout(false);
        }
    }
}
