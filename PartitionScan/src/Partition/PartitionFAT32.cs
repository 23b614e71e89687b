/*
 * Recovers files and directories from a FAT32 volume by reading raw sectors through the base
 * class. InitializeDisk derives the sector and cluster sizes and the FAT, root and data start
 * sectors from the boot sector. ScanDeletedData walks a directory's 32-byte entries through
 * AnalysisSignleDocument, gathers long-name entries with the short entry that closes them, and
 * builds FileItems with CreateData. ScanFormatedData sweeps sectors for directory starts and scans
 * each into RootDocument. AnalysisSignleDocument reads at the shared cursor _currentPosition and
 * advances it, so callers set it before each entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PartitionScan.Enum;
using PartitionScan.Model;
using PartitionScan.Model.FAT;
using PartitionScan.Model.PartitionData;
using PartitionScan.Utilities;

namespace PartitionScan.Partition
{
    class PartitionFAT32 : PartitionBase
    {
        public PartitionFAT32() : base()
        {
            PartitionType = PartitionType.FAT32;
        }

        /// <summary>
        /// Boot-sector offsets follow the FAT32 layout: bytes per sector at 11, sectors per cluster
        /// at 13, reserved sectors at 14, FAT count at 16, total sectors at 32 and sectors per FAT
        /// at 36.
        /// </summary>
        protected override void InitializeDisk()
        {
            LengthPerSector = GetInt64FromByte(Head, 11, 2);
            SectorCountPerCluster = GetInt64FromByte(Head, 13, 1);

            if (!IsPowerOfTwoInRange(LengthPerSector, 512, 4096))
            {
                throw new InvalidDataException(string.Format("Invalid bytes per sector <{0}>.", LengthPerSector));
            }
            if (!IsPowerOfTwoInRange(SectorCountPerCluster, 1, 128))
            {
                throw new InvalidDataException(string.Format("Invalid sectors per cluster <{0}>.", SectorCountPerCluster));
            }

            ReservedAreaSectorCount = GetInt64FromByte(Head, 14, 2);
            FATCount = (int)GetInt64FromByte(Head, 16, 1);
            SectorTotalCount = GetInt64FromByte(Head, 32, 4);
            SectorCountPerFAT = GetInt64FromByte(Head, 36, 4);

            // The FATs follow the reserved area back to back, so with 32 reserved sectors and two
            // FATs of 1000 sectors the root directory begins at sector 2032.
            FATBeginSector = ReservedAreaSectorCount;
            RootDirectoryBeginSector = FATBeginSector + FATCount * SectorCountPerFAT;

            // DirectoryRecordCount 32-byte records are added as whole sectors, rounded down; 512
            // records with 512-byte sectors add 32 sectors.
            long rootDirectoryLength = DirectoryRecordCount * 32;
            DataBeginSector = RootDirectoryBeginSector + rootDirectoryLength / LengthPerSector;

        }

        /// <summary>
        /// A power of two has one set bit, so value &amp; (value - 1) is zero: 4096 passes, while
        /// 768 fails since 768 &amp; 767 is 512.
        /// </summary>
        private static bool IsPowerOfTwoInRange(long value, long min, long max)
        {
            return value >= min && value <= max && (value & (value - 1)) == 0;
        }

        protected override void ScanFormatedData(FileItem directory, long fromSector, bool isChild)
        {
            _currentPosition = RootDirectoryBeginSector * LengthPerSector;
            long totalLength = SectorTotalCount * LengthPerSector;

            long forSector = RootDirectoryBeginSector;
            // Hold the sector's first and second 32-byte entries for IsChildDirectory.
            byte[] checkBuffer1 = new byte[32];
            byte[] checkBuffer2 = new byte[32];
            byte[] dataBuffer = new byte[LengthPerSector];

            _remainingTime = new RemainingTime();
            _remainingTime.Start();
            _remainingTime.RemainingTimeChanged += new Action<TimeSpan>(OnRemainingTimeChanged);

            for (; forSector < SectorTotalCount; forSector++)
            {
                CheckThread();

                if (IsSkip) break;

                _currentPosition = forSector * LengthPerSector;

                OnScanProgress(_currentPosition / (double)totalLength);

                // Sectors IsPosititionScaned reports and all-zero sectors are passed over without
                // parsing.
                if (IsPosititionScaned(_currentPosition)) continue;

                ReadData(dataBuffer, _currentPosition);

                if (!dataBuffer.Any(p => p != 0)) continue;

                Array.Copy(dataBuffer, 0, checkBuffer1, 0, checkBuffer1.Length);
                Array.Copy(dataBuffer, checkBuffer1.Length, checkBuffer2, 0, checkBuffer2.Length);
                // A match is scanned as a child directory, so its entries land in RootDocument's
                // children wherever the directory sat in the tree.
                if (IsChildDirectory(checkBuffer1, checkBuffer2))
                {
                    WriteInfomation(string.Format("formated scan -> sector <{0}> is directory", forSector), 1);
                    ScanDeletedData(RootDocument, forSector, true);
                }
            }

            FileItem temp = new FileItem();
            // IsSkip is cleared so the root rescan runs even when the sweep ended early.
            IsSkip = false;
            // The root is rescanned into a separate tree, which is passed with RootDocument to
            // RemoveExists before SetAsDeleted runs on RootDocument.
            ScanDeletedData(temp, RootDirectoryBeginSector, false);
            RemoveExists(temp, RootDocument);
            SetAsDeleted(RootDocument);
            _remainingTime.Stop();
            
        }

        /// <summary>
        /// 判断是否是子目录
        /// </summary>
        /// <param name="bt1"></param>
        /// <param name="bt2"></param>
        /// <returns></returns>
        bool IsChildDirectory(byte[] bt1, byte[] bt2)
        {
            //用于对比的目录值
            byte[] directory = new byte[] { 46, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 16, 0, 0, 0, 0, 121, 82, 121, 82, 0, 0, 0, 0, 121, 82, 0, 0, 0, 0, 0, 0 };
            // Both entries must first match fixed two-byte values; only then is the pair logged
            // and compared byte by byte with the template.
            if (GetInt64FromByte(bt1, 0, 2, false) == 11808 && GetInt64FromByte(bt2, 0, 2, false) == 11822)
            {
                WriteInfomation("------------check directory------------", 0);
                var bulider = new StringBuilder();

                for (int i = 0; i < 32; i++)
                    bulider.Append(string.Format("{0:000} ", i));
                WriteInfomation(string.Format("00 -> {0}", bulider), 1);

                bt1.ToList().ForEach(p => bulider.Append(string.Format("{0:000} ", p)));
                WriteInfomation(string.Format("{0} -> {1}", bt1[0], bulider), 1);
                bulider.Clear();
                bt2.ToList().ForEach(p => bulider.Append(string.Format("{0:000} ", p)));
                WriteInfomation(string.Format("{0} -> {1}", bt2[0], bulider), 1);
                bulider.Clear();
            }
            else
            {
                return false;
            }

            // Offsets 0 and 2 to 12 must equal the template in both entries; offset 1 passes when
            // the first entry matches or the second exceeds the template by 46; offset 26 must
            // match in the second entry; other offsets go unchecked.
            for (int i = 0; i < bt1.Length; i++)
            {
                long bt1Value = bt1[i] - directory[i];
                long bt2Value = bt2[i] - directory[i];
                switch (i)
                {
                    case 1:
                        if (bt1Value == 0 || bt2Value == 46)
                        {
                            continue;
                        }
                        else
                        {
                            WriteInfomation(string.Format("return while {0}", i));
                            return false;
                        }
                    case 26:
                        if (bt2Value == 0)
                        {
                            continue;
                        }
                        else
                        {
                            WriteInfomation(string.Format("return while {0}", i));
                            return false;
                        }
                    default:
                        if (i > 12)
                        {
                            //情况依然无法判断
                            continue;
                        }
                        else
                        {
                            if (bt1Value != 0 || bt2Value != 0)
                            {
                                WriteInfomation(string.Format("return while {0}", i));
                                return false;
                            }
                        }
                        break;
                }
            }
            return true;
        }

        protected override void ScanDeletedData(FileItem directory, long fromSector, bool isChild)
        {
            if (IsSkip) return;
            List<DirectoryItem> documents = new List<DirectoryItem>();
            long position = fromSector * LengthPerSector;

            // A child directory whose first byte is not 46, the value AnalysisSignleDocument
            // treats as a dot entry, is not scanned.
            if (isChild)
            {
                byte[] checkBuffer = new byte[1];
                ReadData(checkBuffer, position);

                if (checkBuffer[0] != 46)
                {
                    return;
                }
            }

            // Only the directory's first cluster is read, trimmed to its last sector with a
            // nonzero byte: with 8 sectors per cluster from sector 1000 and sectors 1003 to 1007
            // empty, sectorIndex ends at 1003.
            long sectorIndex = fromSector + SectorCountPerCluster;

            for (long i = sectorIndex - 1; i >= fromSector; i--)
            {
                byte[] datas = new byte[LengthPerSector];
                ReadData(datas, i * LengthPerSector);

                if (datas.Any(p => System.Convert.ToInt32(p) > 0)) break;

                sectorIndex--;
            }

            long dataEndAddress = sectorIndex * LengthPerSector;

            for (long i = position; i < dataEndAddress; i += DirectoryItem._dataLength)
            {
                CheckThread();

                if (IsSkip) break;

                _currentPosition = i;

                bool isCreate = false;
                var document = AnalysisSignleDocument();
                // A null entry is skipped mid-sector but ends the scan when it is a sector's last
                // entry, because the cursor has already reached the boundary: with 512-byte
                // sectors, an entry at offset 480 stops the loop.
                if (document == null)
                {
                    if (_currentPosition % LengthPerSector != 0)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }

                if (document.DocumentType == DirectoryType.NotSet)
                {
                    break;
                }
                else if (document.DocumentType == DirectoryType.Extensions)
                {
                    // Entries are pushed to the front, so the short entry closing the group ends
                    // at index 0 and the name parts, stored on disk last part first, follow it in
                    // reading order.
                    if (documents.Any() && document.CheckValue != documents.First().CheckValue)
                    {
                        documents.Clear();
                    }
                    documents.Insert(0, document);
                }
                else
                {
                    // Dot entries are not items; they discard any pending long-name parts.
                    if (document.DocumentType == DirectoryType.CurrentDirectory
                        || document.DocumentType == DirectoryType.ParentDirectory)
                    {
                        documents.Clear();
                        continue;
                    }
                    documents.Insert(0, document);
                    isCreate = true;
                }

                // When a long-name group reaches the end of the range, one more sector is allowed
                // so the group's short entry can still be read.
                if (_currentPosition >= dataEndAddress && documents[0].DocumentType == DirectoryType.Extensions)
                {
                    dataEndAddress += LengthPerSector;
                }

                if (isCreate)
                {

                    // CreateData returns null when a live entry's start cluster is past the
                    // cluster list; that entry is then not added.
                    FileItem item = CreateData(documents);

                    if (item != null)
                    {
                        item.DirectoryBeginPosition = i;
                        OnScanSignleFile(item);
                        // A deleted child with the same data start is replaced only when the new
                        // entry has a nonzero length; otherwise the new item is added alongside
                        // it.
                        var a = directory.Child.FirstOrDefault(p => p.BeginPosition == item.BeginPosition);
                        if (a != null && a.IsDeleted && item.Length > 0)
                        {
                            directory.Child.Remove(a);
                        }
                        directory.Child.Add(item);

                        documents.Clear();
                    }
                }
            }

            foreach (FileItem sub in directory.Child)
            {
                if (IsSkip) return;
                // A subdirectory that already holds entries was scanned by an earlier call (the
                // formatted scan calls this on the root for each directory sector it finds).
                if (sub.IsFile || sub.Child.Any()) continue;

                // BeginPosition is a byte offset, so dividing gives the subdirectory's first
                // sector.
                long sectorPosition = sub.BeginPosition / LengthPerSector;

                ScanDeletedData(sub, sectorPosition, true);

            }
        }

        /// <summary>
        /// Parses the 32 bytes at _currentPosition into a DirectoryItem and advances the cursor by
        /// 32 before any return, including a null one.
        /// </summary>
        protected override DirectoryItem AnalysisSignleDocument()
        {
            var document = new DirectoryItem();

            document.Position = _currentPosition;
            ReadData(document.Data, _currentPosition);
            _currentPosition += DirectoryItem._dataLength;

            if (GetInt64FromByte(document.Data, 0, 1) == 0)
            {
                return null;
            }

            // A first byte of 0xE5 marks a deleted entry; its original first character is
            // overwritten, and GetFileName gives such entries a number instead of a name.
            document.IsDeleted = GetInt64FromByte(document.Data, 0, 1) == 0xE5;

            long typeValue = GetInt64FromByte(document.Data, 11, 1);

            // All four low attribute bits set marks a long-name entry; otherwise bit 16 marks a
            // directory and bit 8 the volume label.
            if ((typeValue & 0x0F) == 0x0F)
            {
                document.DocumentType = DirectoryType.Extensions;
            }
            else if ((typeValue & 16) == 16)
            {
                document.DocumentType = DirectoryType.Directory;

                if (GetInt64FromByte(document.Data, 0, 1) == 46)
                {
                    document.DocumentType = DirectoryType.ParentDirectory;
                }
                else if (GetInt64FromByte(document.Data, 0, 2) == 11822)
                {
                    document.DocumentType = DirectoryType.CurrentDirectory;
                }
            }
            else if ((typeValue & 8) == 0)
            {
                // Any other entry that is not the volume label is a file, whether or not its
                // archive bit is set.
                document.DocumentType = DirectoryType.File;
            }
            else
            {
                WriteInfomation(string.Format("<{0}> is not recognized.", typeValue));

                return null;
            }

            document.Millisecond = GetInt64FromByte(document.Data, 13, 1);
            document.CreateTime = GetInt64FromByte(document.Data, 14, 2);
            document.CreateDate = GetInt64FromByte(document.Data, 16, 2);

            List<byte> indexBytes = new List<byte>();

            // The start cluster's low 16 bits are at offset 26 and its high 16 bits at offset 20.
            indexBytes.AddRange(GetBytes(document.Data, 26, 2));
            indexBytes.AddRange(GetBytes(document.Data, 20, 2));
            document.ClusterBeginIndex = GetInt64FromByte(indexBytes.ToArray(), 0, indexBytes.Count);

            document.Length = GetInt64FromByte(document.Data, 28, 4);

            if (document.Length == 4294967295)
            {
                document.Length = 0;
            }

            GetFileName(document);

            return document;
        }

        /// <summary>
        /// Short entries get an 8-byte name and 3-byte extension with trailing spaces trimmed; a
        /// deleted one takes the next CurrentFindedIndex, so 42 becomes 00000042. Long-name entries
        /// yield their fragment of UTF-16 text.
        /// </summary>
        void GetFileName(DirectoryItem document)
        {
            if ((document.DocumentType == DirectoryType.Directory || document.DocumentType == DirectoryType.File))
            {
                if (document.IsDeleted)
                {
                    document.Name = CurrentFindedIndex.ToString().PadLeft(8, '0');
                    CurrentFindedIndex++;
                }
                else
                {
                    document.Name = Encoding.UTF8.GetString(GetBytes(document.Data, 0, 8)).TrimEnd();
                }
                document.Extension = Encoding.UTF8.GetString(GetBytes(document.Data, 8, 3)).TrimEnd();

            }
            else if (document.DocumentType == DirectoryType.Extensions)
            {
                List<byte> temp = new List<byte>();

                for (int i = 0; i < document.Data.Length; i++)
                {
                    // Bytes 0, 11, 12 and 13 hold the sequence number, attribute, type and
                    // checksum rather than name text.
                    if (i == 0 || i == 11 || i == 12 || i == 13)
                    {
                        continue;
                    }

                    // Characters start at odd offsets before byte 11 and at even offsets after it,
                    // so a 0xFFFF padding pair is tested at each character's start and dropped
                    // whole.
                    if (i < 11)
                    {
                        if (i % 2 == 1 && document.Data[i] == 0xFF && document.Data[i + 1] == 0xFF)
                        {
                            i++;
                            continue;
                        }
                    }
                    else
                    {
                        if (i % 2 == 0 && document.Data[i] == 0xFF && document.Data[i + 1] == 0xFF)
                        {
                            i++;
                            continue;
                        }
                    }

                    temp.Add(document.Data[i]);
                }

                // An odd byte count gets a zero byte added so the last byte is not lost when
                // decoding as UTF-16.
                if (temp.Count % 2 == 1)
                {
                    temp.Add((byte)0);
                }

                document.Name = System.Text.Encoding.Unicode.GetString(temp.ToArray()).Replace("\0", "");
            }
        }

        private FileItem CreateData(List<DirectoryItem> directorys)
        {
            // Data clusters are numbered from 2, so cluster 5 with 8 sectors of 512 bytes and data
            // starting at sector 16384 begins at byte (16384 + 24) * 512 = 8400896.
            FileItem item = new FileItem()
            {
                IsDeleted = directorys[0].IsDeleted,
                BeginPosition = (DataBeginSector + (directorys[0].ClusterBeginIndex - 2) * SectorCountPerCluster) * LengthPerSector,
                Length = directorys[0].Length,
                IsFile = directorys[0].DocumentType == DirectoryType.File,
            };

            var time = directorys[0].GetDateTime();
            if (time != null)
            {
                item.CreateTime = time.Value;
            }

            // A lone short entry is named from its name and lowercased extension; when long-name
            // parts exist, only those parts are joined and the short name is not used.
            if (directorys.Count == 1)
            {
                item.FileName = directorys[0].Name + (string.IsNullOrEmpty(directorys[0].Extension) ? "" : "." + directorys[0].Extension.ToLower());

                // An entry with an empty name and extension is replaced with a random name.
                if (string.IsNullOrEmpty(item.FileName) || item.FileName == ".")
                {
                    item.FileName = Guid.NewGuid().ToString("N");
                }
            }
            else if (directorys.Count > 1)
            {
                for (int i = 1; i < directorys.Count; i++)
                {
                    item.FileName += directorys[i].Name;
                }
            }

            item.DataAddresses.Add(item.BeginPosition);

            long len = SectorCountPerCluster * LengthPerSector;

            // Deleted files, and every file in a formatted scan, are taken as contiguous: one
            // address per further cluster until the clusters cover Length, so 4096-byte clusters
            // and a length of 10000 give three addresses.
            if (item.IsDeleted || _isScanFortmatedData)
            {
                long budf = item.BeginPosition;
                long bCluster = SectorCountPerCluster * LengthPerSector;

                for (; len < item.Length; len += SectorCountPerCluster * LengthPerSector)
                {
                    budf += bCluster;
                    item.DataAddresses.Add(budf);
                }
            }
            else
            {
                // Live files follow the chain in Clusters, indexed by cluster number; an
                // out-of-range start drops the entry.
                if (directorys[0].ClusterBeginIndex >= Clusters.Count)
                {
                    return null;
                }

                item.FirstCluster = Clusters[(int)directorys[0].ClusterBeginIndex];

                // Last() is the group's first entry on disk, because ScanDeletedData inserts each
                // entry at the front.
                item.FirstCluster.directoryPosition = directorys.Last().Position;

                item.DirectoryPosition = directorys.Last().Position;

                Cluster cluster = item.FirstCluster.nextCluster;

                // Adds each following cluster and stops after the one that brings the running
                // total to Length or more, or when the chain ends.
                while (cluster != null)
                {
                    item.DataAddresses.Add((DataBeginSector + (cluster.index - 2) * SectorCountPerCluster) * LengthPerSector);
                    len += SectorCountPerCluster * LengthPerSector;

                    if (len >= item.Length)
                    {
                        break;
                    }
                    cluster = cluster.nextCluster;
                }
            }

            return item;
        }
    }
}
