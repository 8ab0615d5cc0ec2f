/*
 * Holds a routine parameter's name and data type as plain strings, both null until set.
 */
namespace DataSpot.Data.Entities
{
    public class RoutineParameter
    {
        public string Name { get; set; }

        public string DataType { get; set; }
    }
}
