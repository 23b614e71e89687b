/*
 * Kinds of file-system change a watcher can report, including an error case.
 */
namespace Utilities.FileOperation
{
    public enum WatchChangeType
    {
        Rename,
        Error,
        Deleted,
        Changed,
        Created
    }
}
