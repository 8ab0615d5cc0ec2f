/*
 * Carries one column's value from a fetched record, with primary and foreign key flags.
 */
namespace DataSpot.Data.Entities
{
    public class ColumnValue
    {
        public string ColumnName { get; set; }
        public object Value { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsForeignKey { get; set; }
    }
}
