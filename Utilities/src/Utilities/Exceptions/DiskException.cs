/*
 * Disk-related exception type with only a parameterless constructor, so its message is the
 * framework default.
 */
namespace Utilities.Exceptions
{
    public class DiskException : ExceptionBase
    {
        public DiskException() { }
    }
}
