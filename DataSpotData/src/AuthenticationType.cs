/*
 * Names two authentication modes and an Unknown member; Integrated is value zero, the default.
 */
namespace DataSpot.Data
{
    public enum AuthenticationType
    {
        Integrated,
        UserPassword, 
        Unknown
    }
}
