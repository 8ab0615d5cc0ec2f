/*
 * Shows one stored procedure's parameters and runs it with the text typed in the parameters box,
 * showing the first result table below. RefreshView loads the parameter grid and the Execute
 * button runs the routine. Both go through RunQuery, so a failure shows as a query error.
 * GetParameters and Execute are virtual so that the function view can call function routines on
 * the same form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Data.Entities;

namespace DataSpot.Controls
{
    /// <summary>
    /// Lists the parameters of one stored procedure and runs it with the parameter list typed in,
    /// showing its first result table.
    /// </summary>
    public class SprocExecuteView : BrowserViewControl
    {
        public const string ViewName = "nodeSprocExec";

        public SprocExecuteView(BrowserControl parent)
            : base(parent)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read by the title, RefreshView and Execute. It stays null until it is set.
        /// </summary>
        public string SprocName { get; set; }

        /// <summary>
        /// The parameter text is passed on as one string, without being parsed here.
        /// </summary>
        public string ParameterList
        {
            get { return txtParameters.Text; }
            set { txtParameters.Text = value; }
        }

        public override string Title
        {
            get { return "Execute Stored Procedure: " + SprocName; }
        }

        /// <summary>
        /// Only the parameter grid is reloaded, so the results grid keeps its last result.
        /// </summary>
        public override void RefreshView()
        {
            RunQuery(delegate
            {
                gvwParameters.DataSource = GetParameters(SprocName);
            });
        }

        protected virtual List<RoutineParameter> GetParameters(string name)
        {
            return Connection.SchemaProxy.GetStoredProcParameters(name);
        }

        protected virtual DataSet Execute(string name, string paramList)
        {
            return Connection.SchemaProxy.ExecuteStoredProc(name, paramList);
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            RunQuery(delegate
            {
                // ShowResult sets the row status. A result with no table, for example, shows "0
                // rows".
                ShowResult(gvwResults, Execute(SprocName, txtParameters.Text));
            });
        }

        private IContainer components = null;
        private FormattedDataGridView gvwParameters;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colDataType;
        private Label label1;
        private TextBox txtParameters;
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

        /// <summary>
        /// The results grid keeps the default AutoGenerateColumns because each routine returns its
        /// own columns. The parameter grid binds Name and DataType.
        /// </summary>
        private void InitializeComponent()
        {
            gvwParameters = new FormattedDataGridView();
            colName = new DataGridViewTextBoxColumn();
            colDataType = new DataGridViewTextBoxColumn();
            label1 = new Label();
            txtParameters = new TextBox();
            btnExecute = new Button();
            gvwResults = new FormattedDataGridView();
            ((ISupportInitialize)gvwParameters).BeginInit();
            ((ISupportInitialize)gvwResults).BeginInit();
            SuspendLayout();
            // gvwParameters
            gvwParameters.AllowUserToAddRows = false;
            gvwParameters.AllowUserToDeleteRows = false;
            gvwParameters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gvwParameters.AutoGenerateColumns = false;
            gvwParameters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwParameters.Columns.AddRange(new DataGridViewColumn[] { colName, colDataType });
            gvwParameters.Location = new Point(6, 3);
            gvwParameters.Name = "gvwParameters";
            gvwParameters.ReadOnly = true;
            gvwParameters.RowHeadersWidth = 25;
            gvwParameters.Size = new Size(420, 90);
            gvwParameters.TabIndex = 1;
            // colName
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colName.DataPropertyName = "Name";
            colName.HeaderText = "Name";
            colName.Name = "colName";
            colName.ReadOnly = true;
            colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // colDataType
            colDataType.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colDataType.DataPropertyName = "DataType";
            colDataType.HeaderText = "Type";
            colDataType.Name = "colDataType";
            colDataType.ReadOnly = true;
            colDataType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(3, 102);
            label1.Name = "label1";
            label1.Size = new Size(60, 13);
            label1.TabIndex = 2;
            label1.Text = "Parameters";
            // txtParameters
            txtParameters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParameters.Location = new Point(69, 99);
            txtParameters.Name = "txtParameters";
            txtParameters.Size = new Size(276, 20);
            txtParameters.TabIndex = 3;
            // btnExecute
            btnExecute.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnExecute.Location = new Point(351, 97);
            btnExecute.Name = "btnExecute";
            btnExecute.Size = new Size(75, 23);
            btnExecute.TabIndex = 4;
            btnExecute.Text = "Execute";
            btnExecute.UseVisualStyleBackColor = true;
            btnExecute.Click += new EventHandler(btnExecute_Click);
            // gvwResults
            gvwResults.AllowUserToAddRows = false;
            gvwResults.AllowUserToDeleteRows = false;
            gvwResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvwResults.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvwResults.Location = new Point(6, 125);
            gvwResults.Name = "gvwResults";
            gvwResults.ReadOnly = true;
            gvwResults.RowHeadersWidth = 25;
            gvwResults.Size = new Size(420, 116);
            gvwResults.TabIndex = 5;
            // SprocExecuteView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gvwResults);
            Controls.Add(btnExecute);
            Controls.Add(txtParameters);
            Controls.Add(label1);
            Controls.Add(gvwParameters);
            Name = "SprocExecuteView";
            Size = new Size(429, 244);
            ((ISupportInitialize)gvwParameters).EndInit();
            ((ISupportInitialize)gvwResults).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
