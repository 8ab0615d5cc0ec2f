/*
 * Displays the definition of the stored procedure named by SprocName in a multiline, read-only
 * text box that does not wrap. SprocName has to be set before RefreshView, because both the query
 * and Title read it. RefreshView fetches the text through the virtual GetDefinition inside
 * RunQuery and replaces the whole contents of the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataSpot.Controls
{
    /// <summary>
    /// Shows the definition of one stored procedure, read only.
    /// </summary>
    public class SprocSourceView : BrowserViewControl
    {
        public const string ViewName = "nodeSprocView";

        public SprocSourceView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        public string SprocName { get; set; }

        public override string Title
        {
            get { return "Stored Procedure: " + SprocName; }
        }

        public override void RefreshView()
        {
            RunQuery(delegate
            {
                txtSource.Text = GetDefinition(SprocName);
            });
        }

        /// <summary>
        /// A subclass overrides this hook to show another kind of routine; the default reads the
        /// text through the schema proxy.
        /// </summary>
        protected virtual string GetDefinition(string name)
        {
            return Connection.SchemaProxy.GetStoredProcDefinition(name);
        }

        private IContainer components = null;
        private TextBox txtSource;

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
            txtSource = new TextBox();
            SuspendLayout();
            // txtSource
            txtSource.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtSource.Location = new Point(3, 3);
            txtSource.Multiline = true;
            txtSource.Name = "txtSource";
            txtSource.ReadOnly = true;
            txtSource.ScrollBars = ScrollBars.Both;
            txtSource.Size = new Size(423, 238);
            txtSource.TabIndex = 0;
            txtSource.WordWrap = false;
            // SprocSourceView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtSource);
            Name = "SprocSourceView";
            Size = new Size(429, 244);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
