/*
 * Lets the user edit the text colors for primary-key, foreign-key, null and binary cells, plus two
 * numeric limits, all kept in the shared UserPreferences.Instance. The constructor copies the
 * stored colors into the column styles of a one-row sample grid. Clicking a cell shows that
 * column's color in a swatch panel, and the color picker writes a new choice into both the swatch
 * and the column style. The column styles are the only working copy: OK reads them back and saves,
 * while Cancel closes without touching preferences.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataSpot.Util;

namespace DataSpot.Forms
{
    public class OptionsDialog : Form
    {
        public OptionsDialog()
        {
            InitializeComponent();

            // Columns are looked up by Name, which InitializeComponent sets to "PrimaryKey",
            // "ForeignKey" and so on, so renaming a column breaks these lookups.
            GridView.Columns["PrimaryKey"].DefaultCellStyle.ForeColor = UserPreferences.Instance.PrimaryKeyColor;
            GridView.Columns["ForeignKey"].DefaultCellStyle.ForeColor = UserPreferences.Instance.ForeignKeyColor;

            // Null and binary colors are nullable; when one is unset, the column keeps its
            // designer default style.
            if (UserPreferences.Instance.NullValueColor != null)
                GridView.Columns["NullValue"].DefaultCellStyle.ForeColor = (Color) UserPreferences.Instance.NullValueColor;
            if (UserPreferences.Instance.NullValueBackgroundColor != null)
                GridView.Columns["NullValue"].DefaultCellStyle.BackColor = (Color) UserPreferences.Instance.NullValueBackgroundColor;

            if (UserPreferences.Instance.BinaryValueColor != null)
                GridView.Columns["BinaryValue"].DefaultCellStyle.ForeColor = (Color) UserPreferences.Instance.BinaryValueColor;
        }

        private void OptionsDialog_Load(object sender, EventArgs e)
        {
            // One sample row gives the user cells to click. ClearSelection drops the initial
            // selection, so no cell appears chosen while the swatch still shows its starting
            // white.
            GridView.Rows.Add(new object[] {"1111", "2222", "[NULL]", "[binary data]"});
            GridView.ClearSelection();
            txtMaxColWidth.Text = UserPreferences.Instance.MaxColumnWidth.ToString();
            txtMaxRows.Text = UserPreferences.Instance.DefaultMaxRows.ToString();
        }

        /// <summary>
        /// Returns the column of the first selected cell. It throws when nothing is selected, so
        /// each caller checks SelectedCells.Count first.
        /// </summary>
        private DataGridViewColumn SelectedColumn
        {
            get
            {
                int colIndex = GridView.SelectedCells[0].ColumnIndex;
                return GridView.Columns[colIndex];
            }
        }

        private void GridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (GridView.SelectedCells.Count == 0)
                return;
            pnlForeColor.BackColor = SelectedColumn.DefaultCellStyle.ForeColor;
        }

        private void btnChooseColor_Click(object sender, EventArgs e)
        {
            if (GridView.SelectedCells.Count == 0)
                return;
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = pnlForeColor.BackColor;
                // A cancelled picker leaves both the swatch and the column unchanged.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    pnlForeColor.BackColor = dlg.Color;
                    SelectedColumn.DefaultCellStyle.ForeColor = dlg.Color;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UserPreferences.Instance.PrimaryKeyColor = GetSelectedColor("PrimaryKey");
            UserPreferences.Instance.ForeignKeyColor = GetSelectedColor("ForeignKey");
            UserPreferences.Instance.NullValueColor = GetSelectedColor("NullValue");
            UserPreferences.Instance.BinaryValueColor = GetSelectedColor("BinaryValue");

            // TryParse fails on non-numbers and on values beyond int range, and the > 0 test
            // rejects zero and negatives. In each of these cases the old preference stays: "0"
            // keeps the current value, while "250" stores 250.
            int val = 0;
            if (int.TryParse(txtMaxColWidth.Text, out val) && val > 0) 
            {
                UserPreferences.Instance.MaxColumnWidth = val;
            }

            if (int.TryParse(txtMaxRows.Text, out val) && val > 0)
            {
                UserPreferences.Instance.DefaultMaxRows = val;
            }

            // Saving happens inside the Click handler; the button's DialogResult closes the dialog
            // only after this returns.
            UserPreferences.Save();
        }

        private Color GetSelectedColor(string colName)
        {
            return GridView.Columns[colName].DefaultCellStyle.ForeColor;
        }

        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true.
        /// </summary>
        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Panel pnlForeColor;
        private Button btnChooseColor;
        private DataGridView GridView;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private Label label1;
        private Label label2;
        private TextBox txtMaxRows;
        private TextBox txtMaxColWidth;
        private Label label3;
        private DataGridViewTextBoxColumn PrimaryKey;
        private DataGridViewTextBoxColumn ForeignKey;
        private DataGridViewTextBoxColumn NullValue;
        private DataGridViewTextBoxColumn BinaryValue;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout defer grid and layout work until the matching EndInit and
        /// ResumeLayout at the end. Only the four named columns are added to the grid, and they are
        /// read-only, so clicks select cells rather than edit them.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle primaryKeyStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle foreignKeyStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle primaryKeyStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle foreignKeyStyle = new DataGridViewCellStyle();
            btnOK = new Button();
            btnCancel = new Button();
            pnlForeColor = new Panel();
            btnChooseColor = new Button();
            GridView = new DataGridView();
            label1 = new Label();
            label2 = new Label();
            txtMaxRows = new TextBox();
            txtMaxColWidth = new TextBox();
            label3 = new Label();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            PrimaryKey = new DataGridViewTextBoxColumn();
            ForeignKey = new DataGridViewTextBoxColumn();
            NullValue = new DataGridViewTextBoxColumn();
            BinaryValue = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)GridView).BeginInit();
            SuspendLayout();
            // btnOK
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(13, 273);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(94, 273);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // pnlForeColor
            pnlForeColor.BackColor = Color.White;
            pnlForeColor.Location = new Point(13, 106);
            pnlForeColor.Name = "pnlForeColor";
            pnlForeColor.Size = new Size(30, 26);
            pnlForeColor.TabIndex = 3;
            // btnChooseColor
            btnChooseColor.Location = new Point(49, 109);
            btnChooseColor.Name = "btnChooseColor";
            btnChooseColor.Size = new Size(62, 23);
            btnChooseColor.TabIndex = 4;
            btnChooseColor.Text = "Choose...";
            btnChooseColor.UseVisualStyleBackColor = true;
            btnChooseColor.Click += new EventHandler(btnChooseColor_Click);
            // GridView
            GridView.AllowUserToAddRows = false;
            GridView.AllowUserToDeleteRows = false;
            GridView.AllowUserToOrderColumns = true;
            GridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            GridView.Columns.AddRange(new DataGridViewColumn[] { PrimaryKey, ForeignKey, NullValue, BinaryValue });
            GridView.Location = new Point(13, 29);
            GridView.Name = "GridView";
            GridView.ReadOnly = true;
            GridView.RowHeadersWidth = 25;
            GridView.Size = new Size(439, 71);
            GridView.TabIndex = 6;
            GridView.CellClick += new DataGridViewCellEventHandler(GridView_CellClick);
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(12, 13);
            label1.Name = "label1";
            label1.Size = new Size(196, 13);
            label1.TabIndex = 7;
            label1.Text = "Select a cell in the table to edit its colors";
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(12, 201);
            label2.Name = "label2";
            label2.Size = new Size(88, 13);
            label2.TabIndex = 8;
            label2.Text = "Default max rows";
            // txtMaxRows
            txtMaxRows.Location = new Point(107, 201);
            txtMaxRows.Name = "txtMaxRows";
            txtMaxRows.Size = new Size(74, 20);
            txtMaxRows.TabIndex = 9;
            // txtMaxColWidth
            txtMaxColWidth.Location = new Point(110, 167);
            txtMaxColWidth.Name = "txtMaxColWidth";
            txtMaxColWidth.Size = new Size(74, 20);
            txtMaxColWidth.TabIndex = 11;
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(12, 167);
            label3.Name = "label3";
            label3.Size = new Size(92, 13);
            label3.TabIndex = 10;
            label3.Text = "Max column width";
            // dataGridViewTextBoxColumn1
            primaryKeyStyle1.ForeColor = Color.Green;
            dataGridViewTextBoxColumn1.DefaultCellStyle = primaryKeyStyle1;
            dataGridViewTextBoxColumn1.HeaderText = "Primary Key";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // dataGridViewTextBoxColumn2
            foreignKeyStyle1.ForeColor = Color.Blue;
            dataGridViewTextBoxColumn2.DefaultCellStyle = foreignKeyStyle1;
            dataGridViewTextBoxColumn2.HeaderText = "Foreign Key";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            // dataGridViewTextBoxColumn3
            dataGridViewTextBoxColumn3.HeaderText = "Null Value";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            // dataGridViewTextBoxColumn4
            dataGridViewTextBoxColumn4.HeaderText = "Binary Value";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.ReadOnly = true;
            // PrimaryKey
            primaryKeyStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            primaryKeyStyle.ForeColor = Color.Green;
            PrimaryKey.DefaultCellStyle = primaryKeyStyle;
            PrimaryKey.HeaderText = "Primary Key";
            PrimaryKey.Name = "PrimaryKey";
            PrimaryKey.ReadOnly = true;
            // ForeignKey
            foreignKeyStyle.ForeColor = Color.Blue;
            ForeignKey.DefaultCellStyle = foreignKeyStyle;
            ForeignKey.HeaderText = "Foreign Key";
            ForeignKey.Name = "ForeignKey";
            ForeignKey.ReadOnly = true;
            // NullValue
            NullValue.HeaderText = "Null Value";
            NullValue.Name = "NullValue";
            NullValue.ReadOnly = true;
            // BinaryValue
            BinaryValue.HeaderText = "Binary Value";
            BinaryValue.Name = "BinaryValue";
            BinaryValue.ReadOnly = true;
            // OptionsDialog
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(464, 308);
            Controls.Add(txtMaxColWidth);
            Controls.Add(label3);
            Controls.Add(txtMaxRows);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(GridView);
            Controls.Add(btnChooseColor);
            Controls.Add(pnlForeColor);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsDialog";
            Opacity = 0.9;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Options";
            Load += new EventHandler(OptionsDialog_Load);
            ((ISupportInitialize)GridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
