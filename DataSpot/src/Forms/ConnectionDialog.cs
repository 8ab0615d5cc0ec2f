/*
 * Edits one DatabaseConnectionSettings through text boxes and two drop-down lists. The getter
 * builds a new settings object from the controls on every call, and the setter copies one into
 * them. The constructor fills both lists before any setter call, so stored vendor and
 * authentication values can be selected. FormClosing keeps the dialog open on OK with a blank
 * name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Data;

namespace DataSpot.Forms
{
    /// <summary>
    /// Adds or edits the settings of one saved connection. The name is the connection's key, so
    /// OK with an empty name is refused.
    /// </summary>
    public class ConnectionDialog : Form
    {
        public ConnectionDialog()
        {
            InitializeComponent();
            cboVendor.Items.AddRange(new object[] { DatabaseVendor.SqlServer, DatabaseVendor.MySql, DatabaseVendor.Test });
            cboVendor.SelectedIndex = 0;
            cboAuthentication.Items.AddRange(new object[] { AuthenticationType.Integrated, AuthenticationType.UserPassword });
            // Index 1 makes UserPassword the preset authentication for a new connection.
            cboAuthentication.SelectedIndex = 1;
        }

        public DatabaseConnectionSettings ConnectionSettings
        {
            get
            {
                // Only the name is trimmed, e.g. ' Prod ' is stored as Prod; the other fields keep
                // their text as typed.
                return new DatabaseConnectionSettings
                {
                    Name = txtName.Text.Trim(),
                    Vendor = (DatabaseVendor)cboVendor.SelectedItem,
                    Server = txtServer.Text,
                    Port = txtPort.Text,
                    Database = txtDatabase.Text,
                    AuthenticationType = (AuthenticationType)cboAuthentication.SelectedItem,
                    UserName = txtUserName.Text,
                    Password = txtPassword.Text
                };
            }
            set
            {
                txtName.Text = value.Name;
                cboVendor.SelectedItem = value.Vendor;
                txtServer.Text = value.Server;
                txtPort.Text = value.Port;
                txtDatabase.Text = value.Database;
                cboAuthentication.SelectedItem = value.AuthenticationType;
                txtUserName.Text = value.UserName;
                txtPassword.Text = value.Password;
            }
        }

        private void ConnectionDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // DialogResult is OK only after btnOK; Cancel and the window's close button pass.
            if (DialogResult == DialogResult.OK && txtName.Text.Trim() == "")
            {
                MessageBox.Show(this, "Please enter a name for the connection.", "Connection");
                e.Cancel = true;
            }
        }

        private TextBox txtName;
        private ComboBox cboVendor;
        private TextBox txtServer;
        private TextBox txtPort;
        private TextBox txtDatabase;
        private ComboBox cboAuthentication;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Row i puts its label at y 15 + 27i and its field at y 12 + 27i, so Password, row 7, sits
        /// at y 201 with its label at 204; fields take tab order 0 to 7 and the buttons 8 and 9.
        /// </summary>
        private void InitializeComponent()
        {
            txtName = new TextBox();
            cboVendor = new ComboBox();
            txtServer = new TextBox();
            txtPort = new TextBox();
            txtDatabase = new TextBox();
            cboAuthentication = new ComboBox();
            txtUserName = new TextBox();
            txtPassword = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // one label and one field a row
            string[] labels = { "Name", "Vendor", "Server", "Port", "Database", "Authentication", "User name", "Password" };
            Control[] fields = { txtName, cboVendor, txtServer, txtPort, txtDatabase, cboAuthentication, txtUserName, txtPassword };
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + i * 27), Text = labels[i] });
                fields[i].Location = new Point(110, 12 + i * 27);
                fields[i].Size = new Size(220, 20);
                fields[i].TabIndex = i;
                Controls.Add(fields[i]);
            }
            txtName.Name = "txtName";
            cboVendor.Name = "cboVendor";
            cboVendor.DropDownStyle = ComboBoxStyle.DropDownList;
            txtServer.Name = "txtServer";
            txtPort.Name = "txtPort";
            txtDatabase.Name = "txtDatabase";
            cboAuthentication.Name = "cboAuthentication";
            cboAuthentication.DropDownStyle = ComboBoxStyle.DropDownList;
            txtUserName.Name = "txtUserName";
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            // btnOK
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(174, 234);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 8;
            btnOK.Text = "OK";
            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(255, 234);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            // ConnectionDialog
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(344, 270);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConnectionDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add Connection";
            FormClosing += new FormClosingEventHandler(ConnectionDialog_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
