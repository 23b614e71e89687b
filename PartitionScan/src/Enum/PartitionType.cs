/*
 * File system kinds; the FAT32 and NTFS parsers set theirs when constructed.
 */
namespace PartitionScan.Enum
{
    public enum PartitionType
    {
        Unknown,
        FAT16,
        FAT32,
        ExFAT,
        NTFS,
    }
}
