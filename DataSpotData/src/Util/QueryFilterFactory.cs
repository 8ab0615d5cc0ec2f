/*
 * Helpers that join column filters into one condition string and decide whether a column's SQL
 * type takes quoted values.
 */
using System.Collections.Generic;
using System.Text;
using DataSpot.Data.Entities;

namespace DataSpot.Data.Util
{
    class QueryFilterFactory
    {
        public static string ToQueryString(List<ColumnFilter> filters)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ColumnFilter f in filters)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" AND ");
                }
                // Values go in exactly as given, with no quoting or escaping. Two filters give,
                // for example, Name = 'a' AND Id > 3.
                sb.AppendFormat("{0} {1} {2}", f.ColumnName, f.Operator, f.FilterValue);
            }
            return sb.ToString();
        }

        public static bool IsQuotedDatatype(string dataType)
        {
            // Matching is exact and case-sensitive, so "VARCHAR" or "varchar(50)" returns false.
            switch (dataType)
            {
                case ("char"):
                case ("varchar"): 
                case ("text"):
                case ("nchar"): 
                case ("nvarchar"):
                case ("ntext"):
                case ("date"):
                case ("datetime"):
                case ("datetime2"):
                case ("datetimeoffset"):
                case ("smalldatetime"):
                case ("time"): return true;
                default: return false;
            }
        }
    }
}
