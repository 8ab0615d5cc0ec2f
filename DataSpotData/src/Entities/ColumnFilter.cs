/*
 * Holds one filter condition as three strings: a column name, a comparison operator and the value
 * to compare against.
 */
namespace DataSpot.Data.Entities
{
    public class ColumnFilter
    {
        public ColumnFilter(string columnName, string op, string filterValue)
        {
            this.ColumnName = columnName;
            this.Operator = op;
            this.FilterValue = filterValue;
        }

        public string ColumnName { get; set; }
        public string FilterValue { get; set; }
        public string Operator { get; set; }
    }
}
