/*
 * Status indicator levels numbered from zero: none, warning and error.
 */
namespace DataSpot.Controls
{
    public enum StatusImage {
        None = 0, Warning = 1, Error = 2
    }
}
