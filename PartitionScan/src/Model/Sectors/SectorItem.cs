/*
 * Index, position and length of a sector entry, each starting at zero.
 */
namespace PartitionScan.Model.Sectors
{
    public class SectorItem
    {
        public long index = 0;

        public long position = 0;

        public long length = 0;
    }
}
