/*
 * Draws combo box items by hand. A foreign-key item shows its table name in bold, followed by its
 * column name in regular weight. Any other item is drawn as plain text in the system gray text
 * color. OnDrawItem picks the path for each item, and both helpers draw at the item's top-left
 * corner.
 */
using System;
using System.Windows.Forms;
using DataSpot.Data.Entities;
using System.Drawing;

namespace DataSpot.Controls
{
    public class TableColumnComboBox : ComboBox
    {
        public TableColumnComboBox()
        {
            // Fixed owner drawing makes the control call OnDrawItem for every item, so the drawing
            // below replaces the default rendering.
            DrawMode = DrawMode.OwnerDrawFixed;
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(e.BackColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            // An index of -1 means there is no item to draw, so only the background gets painted.
            if (e.Index == -1)
            {
                return;
            }

            if (Items[e.Index] is TableForeignKey)
            {
                DrawTableForeignKey((TableForeignKey)Items[e.Index], e);
                return;
            }
            else
            {
                DrawString(Items[e.Index].ToString(), e);
            }
        }

        private void DrawString(string text, DrawItemEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, text, Font, new Point(e.Bounds.X, e.Bounds.Y), SystemColors.GrayText);
        }

        private void DrawTableForeignKey(TableForeignKey fk, DrawItemEventArgs e)
        {
            string tableText = fk.FkTableName;
            string columnText = "." + fk.FkColumnName;

            Font boldFont = new Font(Font, FontStyle.Bold);
            TextRenderer.DrawText(e.Graphics, tableText, boldFont, new Point(e.Bounds.X, e.Bounds.Y), e.ForeColor);

            TextFormatFlags flags = TextFormatFlags.NoPadding;
            Size maxSize = new Size(int.MaxValue, int.MaxValue);
            // The bold table name's width sets where the column text starts; a name measuring 60
            // pixels puts ".column" at Bounds.X + 60.
            int width = TextRenderer.MeasureText(e.Graphics, tableText, boldFont, maxSize, flags).Width;
            boldFont.Dispose();

            TextRenderer.DrawText(e.Graphics, columnText, Font, new Point(e.Bounds.X + width, e.Bounds.Y), e.ForeColor);
        }

    }
}
