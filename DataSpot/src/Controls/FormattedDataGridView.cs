using System;
using System.Windows.Forms;
using DataSpot.Util;

namespace DataSpot.Controls
{
    /// <summary>
    /// Shows DBNull as [NULL] and binary values as [binary data], in the colours of
    /// UserPreferences, and keeps every column within UserPreferences.MaxColumnWidth.
    /// </summary>
    public class FormattedDataGridView : DataGridView
    {
        /// <summary>
        /// The row of the first selected cell; callers check that a cell is selected first.
        /// </summary>
        public int SelectedRow
        {
            get { return SelectedCells[0].RowIndex; }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            if (e.Value == DBNull.Value)
            {
                e.Value = "[NULL]";
                e.FormattingApplied = true;
                if (UserPreferences.Instance.NullValueColor != null)
                    e.CellStyle.ForeColor = (System.Drawing.Color)UserPreferences.Instance.NullValueColor;
                if (UserPreferences.Instance.NullValueBackgroundColor != null)
                    e.CellStyle.BackColor = (System.Drawing.Color)UserPreferences.Instance.NullValueBackgroundColor;
                // Marks the cell so that subclasses can tell a null from the text "[NULL]".
                this[e.ColumnIndex, e.RowIndex].Tag = DBNull.Value;
            }
            else if (e.Value is byte[])
            {
                e.Value = "[binary data]";
                e.FormattingApplied = true;
                if (UserPreferences.Instance.BinaryValueColor != null)
                    e.CellStyle.ForeColor = (System.Drawing.Color)UserPreferences.Instance.BinaryValueColor;
            }
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            AutoResizeColumns();
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            if (e.Column.Width > UserPreferences.Instance.MaxColumnWidth)
            {
                // An auto-sized column ignores a new width, so it stops sizing itself first.
                e.Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                e.Column.Width = UserPreferences.Instance.MaxColumnWidth;
            }
            base.OnColumnWidthChanged(e);
        }
    }
}
