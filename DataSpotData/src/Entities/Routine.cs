/*
 * Names a stored procedure or function together with its schema.
 */
namespace DataSpot.Data.Entities
{
    public class Routine
    {
        public string Name { get; set; }
        public string Schema { get; set; }
    }
}
