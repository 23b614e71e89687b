/*
 * Exception type deriving from ExceptionBase, with only a parameterless constructor.
 */
namespace Utilities.Exceptions
{
    public class WatcherProcessException : ExceptionBase
    {
        public WatcherProcessException() { }
    }
}
