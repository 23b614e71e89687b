/*
 * Node of a doubly linked cluster chain; FAT32 parsing follows nextCluster to list a file's data
 * addresses.
 */
namespace PartitionScan.Model.FAT
{
    public class Cluster
    {
        public long index;

        //所在的扇区
        public long position;

        //簇的数值
        public int value;

        public Cluster previousCluster;

        public Cluster nextCluster;

        public long directoryPosition;
    }
}
