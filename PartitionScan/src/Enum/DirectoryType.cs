/*
 * Kinds of directory entry the FAT32 parser assigns while reading entries.
 */
namespace PartitionScan.Enum
{
    public enum DirectoryType
    {
        NotSet,
        Extensions,
        Directory,
        File,
        CurrentDirectory,
        ParentDirectory,
    }
}
