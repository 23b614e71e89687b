using PartitionScan.Model.PartitionData;
using PartitionScan.Model.Recover;
using PartitionScan.Utilities;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Project.Tests.CoreLibs
{
    public class PartitionScanTests
    {
        // FAT32, 512-byte sectors, 1 sector a cluster, 32 reserved, 2 FATs of 8 sectors (more for a high keep cluster);
        // cluster 2 (root) follows the FATs, at sector 48 with 8-sector FATs.
        internal static string MakeFat32Image(byte[] keepData, byte[] deletedData, int keep = 3, byte keepAttributes = 0x20)
        {
            int fatSectors = Math.Max(8, (keep + 4) * 4 / 512 + 1), rootSector = 32 + 2 * fatSectors, sectors = Math.Max(160, rootSector + keep + 2);
            var image = new byte[sectors * 512];
            void U(int at, long v, int n) { for (int i = 0; i < n; i++) image[at + i] = (byte)(v >> (8 * i)); }
            U(11, 512, 2); image[13] = 1; U(14, 32, 2); image[16] = 2; U(32, sectors, 4); U(36, fatSectors, 4);
            Encoding.ASCII.GetBytes("FAT32   ").CopyTo(image, 82);
            int fat = 32 * 512, root = rootSector * 512;
            U(fat + 8, 0x0FFFFFFF, 4); U(fat + keep * 4, keep + 3, 4); U(fat + (keep + 3) * 4, 0x0FFFFFFF, 4);   // root; KEEP.TXT is clusters keep -> keep + 3
            void Entry(int at, string name, int cluster, int length, byte attributes)
            {
                Encoding.ASCII.GetBytes(name).CopyTo(image, at); image[at + 11] = attributes; U(at + 26, cluster, 2); U(at + 20, cluster >> 16, 2); U(at + 28, length, 4);
            }
            Entry(root, "KEEP    TXT", keep, keepData.Length, keepAttributes);
            Entry(root + 32, "?OST    TXT", 4, deletedData.Length, 0x20); image[root + 32] = 0xE5;
            Array.Copy(keepData, 0, image, root + (keep - 2) * 512, 512); Array.Copy(keepData, 512, image, root + (keep + 1) * 512, keepData.Length - 512);
            deletedData.CopyTo(image, root + 2 * 512);                         // clusters 4 and 5, freed in the FAT
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".img");
            File.WriteAllBytes(path, image);
            return path;
        }

        /// <summary>The second case: a file with its archive bit cleared, starting past cluster 65535.</summary>
        [Theory]
        [InlineData(3, 0x20)]
        [InlineData(0x10003, 0x01)]
        public void DeletedFileIsFoundOnFatImageAndRecovered(int keepCluster, byte keepAttributes)
        {
            var data = Enumerable.Range(0, 700).Select(i => (byte)(i * 7)).ToArray();
            var keep = Enumerable.Range(0, 600).Select(i => (byte)(i / 3)).ToArray();
            var image = MakeFat32Image(keep, data, keepCluster, keepAttributes);
            var partition = PartitionTool.Instance.CreatePartitionClass(image);
            FileItem root = null;
            RecoverResult result = null;
            partition.ScanFinished += p => root = p;
            partition.RecoveryFinished += p => result = p;

            Assert.True(partition.Open(image));
            partition.ScanPartition(false);

            Assert.Equal(new[] { "KEEP.txt" }, root.Child.Where(p => !p.IsDeleted).Select(p => p.FileName));
            var deleted = root.Child.Single(p => p.IsDeleted);
            Assert.Equal("00000000.txt", deleted.FileName);

            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            partition.Recover(root, folder);

            Assert.Equal(RecoverResultType.Finish, result.resultType);
            Assert.Equal(2, result.successCount);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "00000000.txt")));
            Assert.Equal(keep, File.ReadAllBytes(Path.Combine(folder, "KEEP.txt")));    // follows the FAT chain
        }

        /// <summary>A formatted scan that finds several folders lists the files of each folder once.</summary>
        [Fact]
        public void FormattedScanListsEachFolderOnce()
        {
            var image = MakeFat32Image(new byte[600], new byte[700]);
            var bytes = File.ReadAllBytes(image);
            void Entry(int sector, int slot, string name, int cluster, byte attributes)
            {
                var at = sector * 512 + slot * 32;
                Encoding.ASCII.GetBytes(name).CopyTo(bytes, at); bytes[at + 11] = attributes; bytes[at + 26] = (byte)cluster; bytes[at + 28] = 5;
            }
            foreach (var (sector, parent) in new[] { (56, 0), (57, 10), (58, 0) })    // clusters 10 and 12 in the root, 11 (SUB) in 10
            {
                Entry(sector, 0, ".          ", sector - 46, 0x10); Entry(sector, 1, "..         ", parent, 0x10);
            }
            Entry(56, 2, "SUB        ", 11, 0x10); Entry(57, 2, "FILE    TXT", 13, 0x20); Entry(58, 2, "OTHER   TXT", 14, 0x20);
            File.WriteAllBytes(image, bytes);
            var partition = PartitionTool.Instance.CreatePartitionClass(image);
            FileItem root = null;
            partition.ScanFinished += p => root = p;

            Assert.True(partition.Open(image));
            partition.ScanPartition(true);

            Assert.Equal(new[] { "FILE.txt" }, root.Child.Single(p => p.FileName == "SUB").Child.Select(p => p.FileName));
        }

        [Fact]
        public void UnknownFileSystemGivesNoScanner()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[1024]);
            Assert.Null(PartitionTool.Instance.CreatePartitionClass(path));
        }
    }
}
