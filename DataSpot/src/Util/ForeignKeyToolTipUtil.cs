/*
 * Builds tooltip text for a foreign-key reference: a header naming the reference, a dashed
 * separator, then one "column: value" line per value, with limits on both the row count and the
 * value length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataSpot.Data.Entities;

namespace DataSpot.Util
{
    public class ForeignKeyToolTipUtil
    {
        /// <summary>
        /// Shared by every caller through MaxRows, so a change affects all later tooltips.
        /// </summary>
        private static int _maxRows = 20;
        private const int _maxLength = 40;

        public static int MaxRows
        {
            get { return ForeignKeyToolTipUtil._maxRows; }
            set { ForeignKeyToolTipUtil._maxRows = value; }
        }

        public static string GetToolTipText(TableForeignKey fkInfo, List<ColumnValue> values)
        {
            if (values != null && values.Count > 0)
            {
                var sb = new StringBuilder();
                sb.Append("Reference: ").AppendLine(fkInfo.FullName);
                sb.AppendLine("-------------------------");
                for (int i = 0; i < values.Count; i++)
                {
                    // With the default of 20 and 25 values, rows 0 to 19 are written, then
                    // "[More...]" ends the text without a newline.
                    if (i >= _maxRows)
                    {
                        sb.Append("[More...]");
                        break;
                    }
                    ColumnValue value = values[i];
                    sb.Append(value.ColumnName).Append(": ");
                    string text = (value.Value == null) ? "[null]" : value.Value.ToString().Trim();
                    // A 50-character value keeps its first 40 characters and gets "..." appended.
                    if (text.Length > _maxLength)
                    {
                        sb.Append(text.Substring(0, _maxLength)).AppendLine("...");
                    }
                    else
                    {
                        sb.AppendLine(text);
                    }
                }
                return sb.ToString();
            }
            // A null or empty list yields an empty string without reading fkInfo.
            return "";
        }
    }
}
