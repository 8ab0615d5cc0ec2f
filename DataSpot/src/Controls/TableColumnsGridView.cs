/*
 * Colours the first column of a grid bound to TableColumn or ColumnValue rows so key columns stand
 * out. Cell formatting asks the two row checks about each row and applies the colours from
 * UserPreferences; primary keys are also drawn bold.
 */
using System.Windows.Forms;
using System.Drawing;
using DataSpot.Util;

namespace DataSpot.Controls
{
    public class TableColumnsGridView : FormattedDataGridView
    {
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            // Only the first column is styled. Foreign keys are tested first, so a row that is
            // both a foreign and a primary key gets the foreign key colour and a normal weight.
            if (e.ColumnIndex == 0)
            {
                if (IsForeignKeyRow(e.RowIndex))
                {
                    e.CellStyle.ForeColor = UserPreferences.Instance.ForeignKeyColor;
                }
                else if (IsPrimaryKeyRow(e.RowIndex))
                {
                    e.CellStyle.ForeColor = UserPreferences.Instance.PrimaryKeyColor;
                    if (primaryKeyColumnFont == null)
                        primaryKeyColumnFont = new Font(e.CellStyle.Font, FontStyle.Bold);
                    e.CellStyle.Font = primaryKeyColumnFont;
                }
            }
        }

        /// <summary>
        /// Built once, from the font of the first primary key cell formatted, and reused for every
        /// later one.
        /// </summary>
        private Font primaryKeyColumnFont;

        public bool IsPrimaryKeyRow(int rowIdx)
        {
            if (rowIdx >= 0)
            {
                var row = Rows[rowIdx];
                var data = row.DataBoundItem;
                // Any bound item that is not a TableColumn is cast as a ColumnValue.
                if (data is DataSpot.Data.Entities.TableColumn)
                    return ((DataSpot.Data.Entities.TableColumn)data).IsPrimaryKey;
                else
                    return ((DataSpot.Data.Entities.ColumnValue)data).IsPrimaryKey;
            }

            // Negative indexes, such as the header row's -1, are never key rows.
            return false;
        }

        public bool IsForeignKeyRow(int rowIdx)
        {
            if (rowIdx >= 0)
            {
                var row = Rows[rowIdx];
                var data = row.DataBoundItem;
                if (data is DataSpot.Data.Entities.TableColumn)
                    return ((DataSpot.Data.Entities.TableColumn)data).IsForeignKey;
                else
                    return ((DataSpot.Data.Entities.ColumnValue)data).IsForeignKey;
            }

            return false;
        }
    }
}
