/*
 * Holds a SQL text box, an Execute button and a results grid. SQLText reads and writes the box
 * directly, so a caller can preload a script. Clicking Execute passes the current text to
 * Connection.GetDataSet inside RunQuery and hands the resulting DataSet, with the grid, to
 * ShowResult. RefreshView is empty, so refreshing this view never reruns the script.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DataSpot.Controls
{
    /// <summary>
    /// Runs free SQL typed by the user. Nothing runs until Execute is clicked, so a script opened
    /// from elsewhere can be edited first.
    /// </summary>
    public class SqlEditorView : BrowserViewControl
    {
        public const string ViewName = "nodeSQL";

        public SqlEditorView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return "SQL Editor"; }
        }

        public string SQLText
        {
            get { return txtSql.Text; }
            set { txtSql.Text = value; }
        }

        public override void RefreshView()
        {
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            RunQuery(delegate
            {
                // SQLText is read when the click runs, so any edits made to a preloaded script are
                // what gets executed.
                ShowResult(gvwResults, Connection.GetDataSet(SQLText));
            });
        }

        private IContainer components;
        private TextBox txtSql;
        private Button btnExecute;
        private FormattedDataGridView gvwResults;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            txtSql = new TextBox();
            btnExecute = new Button();
            gvwResults = new FormattedDataGridView();
            ((ISupportInitialize)gvwResults).BeginInit();
            SuspendLayout();
            // txtSql
            txtSql.AcceptsReturn = true;
            txtSql.AcceptsTab = true;
            txtSql.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSql.Location = new Point(6, 4);
            txtSql.Multiline = true;
            txtSql.Name = "txtSql";
            txtSql.ScrollBars = ScrollBars.Both;
            txtSql.Size = new Size(420, 100);
            txtSql.TabIndex = 0;
            txtSql.WordWrap = false;
            // btnExecute
            btnExecute.Location = new Point(6, 110);
            btnExecute.Name = "btnExecute";
            btnExecute.Size = new Size(75, 23);
            btnExecute.TabIndex = 1;
            btnExecute.Text = "Execute";
            btnExecute.UseVisualStyleBackColor = true;
            btnExecute.Click += new EventHandler(btnExecute_Click);
            // gvwResults
            gvwResults.AllowUserToAddRows = false;
            gvwResults.AllowUserToDeleteRows = false;
            gvwResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwResults.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwResults.Location = new Point(6, 139);
            gvwResults.Name = "gvwResults";
            gvwResults.ReadOnly = true;
            gvwResults.RowHeadersWidth = 25;
            gvwResults.Size = new Size(420, 102);
            gvwResults.TabIndex = 2;
            // SqlEditorView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gvwResults);
            Controls.Add(btnExecute);
            Controls.Add(txtSql);
            Name = "SqlEditorView";
            Size = new Size(429, 244);
            ((ISupportInitialize)gvwResults).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
