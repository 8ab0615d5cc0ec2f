/*
 * Lists database vendors, including Test and Unknown; SqlServer is value zero, the default.
 */
namespace DataSpot.Data
{
    public enum DatabaseVendor
    {
        SqlServer,
        MySql,
        Test,
        Unknown
    }
}
