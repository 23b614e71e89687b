/*
 * Describes a removable drive; only the drive letter is fixed at construction, and availability
 * defaults to true until set otherwise.
 */
namespace PartitionScan.Model
{
    public class RemovableDisk
    {
        public string DiskName { get; set; }

        public string DiskLetter { get; private set; }

        public long TotalSize { get; set; }

        public long FreeSize { get; set; }

        public string Format { get; set; }

        public DiskStatusType ChangeType { get; set; }

        public bool IsAvailable { get; set; } = true;

        public RemovableDisk(string diskLetter)
        {
            this.DiskLetter = diskLetter;
        }
    }
}
