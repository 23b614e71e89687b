/*
 * Recovers files and directories, deleted ones included, from a FAT16 volume by reading its raw
 * 32-byte directory entries. InitializeDisk derives the sector size, cluster size and the start
 * sectors of the FAT, root directory and data regions from the boot sector in Head, and every scan
 * position below is computed from those values. ScanDeletedData walks one directory's entries
 * through AnalysisSignleDocument, which reads at and advances the shared _currentPosition; it
 * groups long-name entries with their short entry, turns each group into a FileItem via
 * CreateData, and recurses into subdirectories. ScanFormatedData instead sweeps every sector from
 * the root directory onward and treats any sector opening with '.' and '..' entries as a directory
 * to scan. Sector and cluster byte offsets already read are collected in ScanedPosition so that
 * sweep can skip them.
 */
using PartitionScan.Enum;
using PartitionScan.Model.FAT;
using PartitionScan.Model.PartitionData;
using PartitionScan.Utilities;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PartitionScan.Partition
{
    class PartitionFAT16 : PartitionBase
    {
        public PartitionFAT16()
        {
            PartitionType = PartitionType.FAT16;
        }

        /// <summary>
        /// Reads the boot-sector fields at their fixed offsets and derives the region starts.
        /// Example: 512 bytes per sector, 4 reserved sectors, 2 FATs of 256 sectors and 512 root
        /// entries give a root directory at sector 4 + 2 * 256 = 516 and data at 516 + 512 * 32 /
        /// 512 = 548.
        /// </summary>
        protected override void InitializeDisk()
        {
            LengthPerSector = base.GetInt64FromByte(Head, 11, 2, true);//0x0b
            SectorCountPerCluster = base.GetInt64FromByte(Head, 13, 1, true);//0x0d
            ReservedAreaSectorCount = base.GetInt64FromByte(Head, 14, 2, true);//0x0e
            FATCount = (int)base.GetInt64FromByte(Head, 16, 1, true);//0x10
            DirectoryRecordCount = base.GetInt64FromByte(Head, 17, 2, true);//0x11
            SectorCountPerFAT = base.GetInt64FromByte(Head, 22, 2, true);//0x16
            // The 16-bit total at offset 19 is zero on larger volumes, in which case the 32-bit
            // count at offset 32 holds the total.
            SectorTotalCount = base.GetInt64FromByte(Head, 19, 2, true);//0x13
            if (SectorTotalCount == 0)
                SectorTotalCount = base.GetInt64FromByte(Head, 32, 4, true);//0x20

            FATBeginSector = ReservedAreaSectorCount;
            RootDirectoryBeginSector = FATBeginSector + FATCount * SectorCountPerFAT;
            var directorySize = DirectoryRecordCount * 32L; //32 size of document type info.
            // Integer division, so a root directory size that is not a whole number of sectors is
            // truncated.
            DataBeginSector = RootDirectoryBeginSector + directorySize / LengthPerSector;
        }

        /// <summary>
        /// 扫描分区
        /// </summary>
        protected override void ScanFormatedData(FileItem directory, long fromSector, bool isChild)
        {
            _currentPosition = RootDirectoryBeginSector * LengthPerSector;//初始化为分区开始位置

            // Total volume size in bytes, used only to turn the current byte offset into a
            // progress fraction between 0 and 1.
            var totalLength = SectorTotalCount * LengthPerSector;

            var sectorCount = RootDirectoryBeginSector;
            var currentDirectoryBuffer = new byte[32];
            var nextDirectoryBuffer = new byte[32];
            var buffer = new byte[LengthPerSector];

            _remainingTime = new RemainingTime();
            _remainingTime.Start();
            _remainingTime.RemainingTimeChanged += new Action<TimeSpan>(OnRemainingTimeChanged);

            // Visits every sector from the root directory to the end of the volume, looking for
            // sectors that look like the start of a subdirectory.
            for (; sectorCount < SectorTotalCount; sectorCount++)
            {
                CheckThread();

                if (IsSkip)
                    break;

                _currentPosition = sectorCount * LengthPerSector;

                OnScanProgress(_currentPosition / (double)totalLength);

                // Sectors already walked by an earlier directory scan in this loop are not
                // examined again.
                if (IsPosititionScaned(_currentPosition))
                    continue;

                ReadData(buffer, _currentPosition);
                if (!buffer.Any(p => p != 0))
                    continue;

                // The first two 32-byte entries of the sector are compared; this needs sectors of
                // at least 64 bytes.
                Array.Copy(buffer, 0, currentDirectoryBuffer, 0, currentDirectoryBuffer.Length);
                Array.Copy(buffer, currentDirectoryBuffer.Length, nextDirectoryBuffer, 0, nextDirectoryBuffer.Length);

                if (!IsChildDirectory(currentDirectoryBuffer, nextDirectoryBuffer))
                    continue;

                WriteInfomation(string.Format("formated scan -> sector <{0}> is directory", sectorCount), 1);

                // Entries found here are added straight under RootDocument, since the parent of a
                // directory found by sweeping is not known.
                ScanDeletedData(RootDocument, sectorCount, true);
            }

            var emptyDirectory = new FileItem();//计算重复文件，不作为输出。

            // The sweep may have ended because IsSkip was set, so it is cleared for the following
            // root-directory pass to run.
            base.IsSkip = false;//设为不跳过，再次扫描已删除的文件

            // Scans the real root directory into a scratch item, which is handed to RemoveExists
            // together with RootDocument and is not itself returned.
            ScanDeletedData(emptyDirectory, RootDirectoryBeginSector, false);

            RemoveExists(emptyDirectory, RootDocument);

            // Runs after RemoveExists, over everything still under RootDocument.
            SetAsDeleted(RootDocument);

            _remainingTime.Stop();

        }

        /// <summary>
        /// Decides whether two consecutive entries are the '.' and '..' entries that open a
        /// subdirectory, logging both entries byte by byte when the first test passes.
        /// </summary>
        private bool IsChildDirectory(byte[] bt1, byte[] bt2)
        {
            // Only indices 0 to 12 and 26 of this table are compared below; the time and date
            // bytes listed have no effect.
            var dataRule = new byte[]{
0x2e,    //文件名　　与01个字节　　文件名称。删除时该字节用E5填充。在FAT12/16文件系统中，00H表示该表目未曾使用；E5H表示以前使用过但现在已被删除。对于KANJI文件，第一字节用05H表示。
0x20,    //文件名　　与02个字节　　扩展名
0x20,    //与08个字节
0x20,    //文件名　　与03个字节　　1.当第1字节为2EH时，表示为一个目录。若第2字节也为2EH，则该表目的开始单元（即第1B-14B字节）内数值为该目录的父目录的开始单元，若为00，则表示父目录为根目录。2.当其值为E5H时，表示该文件已被删除。3.一般情况下为空格（20H）
0x20,    //文件名　　与04个字节　　同上
0x20,    //文件名　　与05个字节　　同上
0x20,    //文件名　　与06个字节　　同上
0x20,    //文件名　　与07个字节　　同上
0x20,   //文件名　　与08个字节　　同上
0x20,   //扩展名　　与10个字节　　同上
0x20,
0x10,   //属性　　　与11个字节　　记录文件的属性，为字节型位结构，各位的定义为：00H(读写)，01H(只读)，02H(隐含)，04H(系统)，08H(卷标)，10H(子目录)，20H(档案)。
0x00,   // Reserved for use by Windows NT.
0x00,   //文件创建时间的10ms位　　用于对文件创建时间的精确记录
//time
0x00,   //文件创建时间　　　　　　与 14 个字节　　从高位向低位的 5，6，5（共 2 个字节）位分别为时，分和 2 秒。
0x00,
//date
0x79,   //文件创建日期　　　　　 与 16 个字节　　从高位向低位的 7，4，5（共 2 个字节）位分别表示从 1980 年起至今的年数，月份数和本月的第几天。
0x52,
//date
0x79,   //最近访问日期　　　　　与 18 个字节　　记录文件的最近访问年月日，其格式与最近更新日期相同。
0x52,
0x00,   //文件起始单元的高位字　与 20 个字节　　与 26,27 个字节单元放在一起用于定位文件的物理位置。
0x00,
//time
0x00,   //最近更新时间　　　　　与 22 个字节　　从高位向低位的 5，6，5位分别表示时，分和 2 秒。
0x00,
//date
0x79,   //最近更新日期　　　　　与 24 个字节　　高位向低位的 7，4，5 位分别表示从 1980 年至今的年数，月份数和当月的第几天。
0x52,
0x00,   //文件起始单元的低位字与 26 个字节　　作用与 20,21 个字节相同
0x00,
0x00,   //文件长度　　　　　　　与 28，29，30，31 这 4 个字节单元　　最大文件长度为 4G
0x00,
0x00,
0x00,};

            // Quick test on the leading two bytes of each entry, compared as 0x2E20 and 0x2E2E;
            // anything else is rejected before any logging.
            if (base.GetInt64FromByte(bt1, 0, 2, false) == 0x2E20
                && base.GetInt64FromByte(bt2, 0, 2, false) == 0x2E2E)
            {
                WriteInfomation("------------check directory------------", 0);

                var bulider = new StringBuilder();

                for (int i = 0; i < 32; i++)
                {
                    bulider.Append(string.Format("{0:000} ", i));
                }
                bulider.AppendLine();
                WriteInfomation(string.Format("00 -> {0}", bulider), 1);
                bulider.Clear();

                bt1.ToList().ForEach(p =>
                {
                    bulider.Append(string.Format("{0:000} ", p));
                });
                WriteInfomation(string.Format("{0} -> {1}", bt1[0], bulider), 1);
                bulider.Clear();

                bt2.ToList().ForEach(p =>
                {
                    bulider.Append(string.Format("{0:000} ", p));
                });
                WriteInfomation(string.Format("{0} -> {1}", bt2[0], bulider), 1);
                bulider.Clear();
            }
            else
                return false;

            // preValue1 and nextValue1 are the differences of the first and second entry from the
            // table at the same index; zero means an exact match.
            for (int i = 0; i < bt1.Length; i++)
            {
                var preValue1 = bt1[i] - dataRule[i];
                var nextValue1 = bt2[i] - dataRule[i];

                switch (i)
                {
                    // At index 1 the check fails only if the first entry differs from the space
                    // and the second entry's difference is not 46.
                    case 1:
                        if (preValue1 != 0 && nextValue1 != 46)
                        {
                            WriteInfomation(string.Format("return while {0}", i), 0);
                            return false;
                        }
                        continue;
                    // Only the '..' entry is checked here: byte 26, the low byte of its starting
                    // cluster, must be zero; byte 27 is not tested.
                    case 26:
                        if (nextValue1 != 0)
                        {
                            WriteInfomation(string.Format("return while {0}", i), 0);
                            return false;
                        }
                        continue;
                }

                // Bytes 0 and 2 to 12 (name, extension, attribute 0x10 and the reserved byte) must
                // match the table exactly in both entries.
                if (i <= 12)
                {
                    if (preValue1 != 0 || nextValue1 != 0)
                    {
                        WriteInfomation(string.Format("return while {0}", i), 0);
                        return false;
                    }
                    continue;
                }
            }

            return true;
        }


        /// <summary>
        /// Reads the directory starting at fromSector, adds a FileItem under directory for each
        /// complete entry group, then recurses into each new child directory that has no children
        /// yet.
        /// </summary>
        protected override void ScanDeletedData(FileItem directory, long fromSector, bool isChild)
        {
            if (IsSkip)
                return;

            var beginPosition = fromSector * LengthPerSector;

            // When isChild is true the first byte must be 0x2E, the '.' entry that begins a
            // subdirectory; otherwise nothing is read.
            if (isChild)//默认认为root directory不用判断是否是目录，只要是就开始检查其是否是目录。
            {
                var bt3 = new byte[1];
                ReadData(bt3, beginPosition);
                if (bt3[0] != 0x2E)
                    return;
            }

            var documentInfos = new List<DirectoryItem>();

            // The end is estimated as if every directory were as large as the root directory.
            // Example: 512 entries * 32 bytes / 512 bytes per sector = 32 sectors past fromSector.
            var lastPosition = fromSector + DirectoryRecordCount * DirectoryItem._dataLength / LengthPerSector;

            //lastposition 不正确，检查是不是读到了最后的空白扇区
            for (long i = lastPosition - 1; i >= fromSector; i--)
            {
                var buffer = new byte[LengthPerSector];
                ReadData(buffer, i * LengthPerSector);
                // Walking back from the estimated end, each trailing all-zero sector shortens the
                // range; the walk stops at the first sector holding any non-zero byte.
                if (buffer.Any(p => Convert.ToInt32(p) > 0))
                    break;
                lastPosition--;
            }

            var endPosition = lastPosition * LengthPerSector;
            // Steps one 32-byte entry at a time. endPosition may grow inside the loop when a
            // long-name run reaches the end.
            for (long i = beginPosition; i < endPosition; i += DirectoryItem._dataLength) //32=bt.Length
            {
                CheckThread();

                if (IsSkip)
                    break;

                _currentPosition = i;

                // Records the byte offset of the sector holding this entry. Example: entry offset
                // 1056 with 512-byte sectors is recorded as 1024.
                var sector = (long)Math.Floor(_currentPosition / (double)LengthPerSector) * LengthPerSector;
                if (!ScanedPosition.Contains(sector))
                    ScanedPosition.Add(sector);

                var shouldCreate = false;

                //解析本行数据
                var item = AnalysisSignleDocument();

                //异常的文件,当item==null的时候，有两种情况，一是本扇区内容已经读取完了，尾部有空内容
                //二是文件内容已经读完，空内容
                if (item == null)
                {
                    // _currentPosition has already moved past the empty entry. Example with
                    // 512-byte sectors: an empty entry at offset 480 leaves 512, a sector
                    // boundary, so reading stops; one at offset 0 leaves 32, so reading continues.
                    if (_currentPosition % LengthPerSector != 0)
                        continue;
                    break;
                }
                else
                {
                    if (item.DocumentType == DirectoryType.NotSet)
                    {
                        break;
                    }

                    // Long-name entries are collected until their short entry arrives; a checksum
                    // that differs from the one already held starts a new group.
                    if (item.DocumentType == DirectoryType.Extensions)
                    {//拓展名
                        if (documentInfos.Any())
                        {
                            if (item.CheckValue != documentInfos.First().CheckValue)
                                documentInfos.Clear();
                        }
                        // Inserting at the front leaves the short entry at index 0 followed by
                        // long-name parts in the order CreateData concatenates them.
                        documentInfos.Insert(0, item);
                    }
                    else//目录或是文件
                    {
                        // The two dot entries describe no new item, so any pending long-name parts
                        // are dropped.
                        if (item.DocumentType == DirectoryType.CurrentDirectory || item.DocumentType == DirectoryType.ParentDirectory)//是当前目录或是父目录
                        {
                            documentInfos.Clear();
                            continue;
                        }

                        shouldCreate = true;

                        documentInfos.Insert(0, item);
                    }

                    //如果是扩展记录并且不是目录的最后一条记录需要跳过默认记录
                    if (_currentPosition >= endPosition)
                    {
                        // A long-name run that reaches the end of the range extends it by one
                        // sector so its short entry is still read.
                        if (documentInfos[0].DocumentType == DirectoryType.Extensions)
                            endPosition += LengthPerSector;
                    }

                    if (shouldCreate)
                    {
                        var dir = CreateData(documentInfos);
                        if (dir != null)
                        {
                            // DirectoryBeginPosition is the offset of the short entry, not of the
                            // first long-name entry.
                            dir.DirectoryBeginPosition = i;

                            OnScanSignleFile(dir);

                            // An earlier item at the same data position is replaced only if it is
                            // marked deleted and the new entry has a non-zero length; otherwise
                            // both are kept.
                            var existItem = directory.Child.FirstOrDefault(p => p.BeginPosition == dir.BeginPosition);
                            if (existItem != null && existItem.IsDeleted && dir.Length > 0)
                            {
                                directory.Child.Remove(existItem);
                            }

                            directory.Child.Add(dir);

                            documentInfos.Clear();
                        }
                    }
                }
            }


            // Children that already have children were read by an earlier call and are skipped.
            foreach (var item in directory.Child)
            {
                //已有子项的目录已在之前的扫描中读过（格式化扫描对每个找到的目录扇区都从根目录调用）
                if (item.IsFile || item.Child.Any())
                    continue;
                // When a later entry has claimed the same first cluster, the cluster's
                // directoryPosition no longer matches this item, so it is not descended into.
                if (item.FirstCluster != null && (item.DirectoryPosition != item.FirstCluster.directoryPosition))
                    continue;

                // BeginPosition is a byte offset; dividing by the sector size gives the sector
                // passed to the recursive call.
                var sectorNum = item.BeginPosition / (LengthPerSector);
                ScanDeletedData(item, sectorNum, true);
            }
        }

        //FAT16下一行32个字节
        //3x4=12 个字节存放文件名和拓展名。
        //另外9个字节存放日期等额外信息
        //最后11个字节存储文件的大小等信息
        //如果是子目录，其中包含了上一级和自己的信息。
        //如果有多余信息，线面继续存储。
        protected override DirectoryItem AnalysisSignleDocument()
        {
            // Parses the 32-byte entry at _currentPosition and moves _currentPosition past it;
            // null marks either an unused slot or an entry that is not a file, directory or
            // long-name part.
            var item = new DirectoryItem();
            item.Position = _currentPosition;
            ReadData(item.Data, _currentPosition);//每个目录结构项目是32字节
            _currentPosition += DirectoryItem._dataLength;//到下一个目录开始位置

            // A zero first byte is the end-of-directory marker.
            if (GetInt64FromByte(item.Data, 0, 1, true) == 0)
                return null;//return nottification to stop read data afterwards.

            item.IsDeleted = (GetInt64FromByte(item.Data, 0, 1, true) == 0xE5//删除的文件或文件夹，最前面会加上0xE5这个标识用于置换掉 0x2E
                ? true
                : false);

            // Attribute examples: 0x0F is a long-name part, 0x10 a directory, 0x20 (archive only)
            // a file because bit 0x08 is clear, and 0x08 alone a volume label, which falls to the
            // last branch.
            var findValue = GetInt64FromByte(item.Data, 11, 1, true);
            if ((findValue & 0x0F) == 0x0F)//是否是拓展名记录
                item.DocumentType = DirectoryType.Extensions;
            else if ((findValue & 0x10) == 0x10)//是否是目录
                if (GetInt64FromByte(item.Data, 0, 1, true) == 0x2E)//该目录以"."开头
                    item.DocumentType = DirectoryType.ParentDirectory;
                else if (GetInt64FromByte(item.Data, 0, 2, true) == 0x2E2E)//该目录是".."
                    item.DocumentType = DirectoryType.CurrentDirectory;
                else
                    item.DocumentType = DirectoryType.Directory;
            else if ((findValue & 0x08) == 0)//不是卷标即是文件，不论存档位
                item.DocumentType = DirectoryType.File;
            else
            {
                WriteInfomation(string.Format("<{0}> is not recognized.", findValue), 0);
                // The caller treats this null like an unused slot, so a volume-label entry can
                // also end or skip reading.
                return null;
            }

            item.Millisecond = GetInt64FromByte(item.Data, 13, 1, true);//00 13               创建时间的10ms位　用于对文件创建时间的精确记录
            item.CreateTime = GetInt64FromByte(item.Data, 14, 2, true);//00 14     创建时间　　　从高位向低位的5，6，5（共2个字节）位分别为时，分和2秒　
            item.CreateDate = GetInt64FromByte(item.Data, 16, 2, true);//00 16 创建日期　　从高位向低位的7，4，5（共2个字节）位分别表示从1980年起至今的年数，月份数和本月的第几天。

            GetFileName(item);

            var buffers = new List<byte>();
            buffers.AddRange(GetBytes(item.Data, 26, 2));
            // Only the low cluster word at offset 26 is read; the high word at offset 20 is not
            // used.
            item.ClusterBeginIndex = GetInt64FromByte(buffers.ToArray(), 0, buffers.Count, true); //00 26 文件起始单元的低位字
            item.Length = GetInt64FromByte(item.Data, 28, 4, true);//00 28 文件长度，最大为　4G
            // An all-ones length is treated as zero.
            if (item.Length == 0xFFFFFFFF)
                item.Length = 0;

            return item;
        }

        /// <summary>
        /// 解析文件名称和拓展名
        /// </summary>
        /// <param name="document"></param>
        private void GetFileName(DirectoryItem document)
        {
            // Must run after DocumentType is set, since the type selects how the name bytes are
            // read.
            if (document.DocumentType == DirectoryType.Directory
                || document.DocumentType == DirectoryType.File)
            {
                if (document.IsDeleted)
                {
                    // A deleted entry's first name byte is overwritten, so it gets a running
                    // number instead. Example: CurrentFindedIndex 7 gives "00000007".
                    document.Name = CurrentFindedIndex.ToString().PadLeft(8, '0');
                    CurrentFindedIndex++;
                }
                else
                    document.Name = (Encoding.UTF8.GetString(GetBytes(document.Data, 0, 8)))
                        .TrimEnd();

                document.Extension = Encoding.UTF8.GetString(GetBytes(document.Data, 8, 3)).TrimEnd();
            }
            else if (document.DocumentType == DirectoryType.Extensions)
            {
                // A long-name entry holds UTF-16 characters in bytes 1 to 10, 14 to 25 and 26 to
                // 31; the sequence byte, attribute, type and checksum are skipped.
                List<byte> buffers = new List<byte>();
                for (int i = 0; i < document.Data.Length; i++)
                {
                    if (i == 0 || i == 11 || i == 12 || i == 13)
                        continue;

                    if (i < 11)
                    {
                        // Character pairs before byte 11 begin at odd offsets and later ones at
                        // even offsets; an 0xFF 0xFF pair is padding and both bytes are skipped.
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

                    buffers.Add(document.Data[i]);
                }

                // Pads to an even count so the decoder gets whole two-byte units; zero characters
                // from the terminator or the cluster field are removed after decoding.
                if (buffers.Count % 2 == 1)
                    buffers.Add(0x00);

                document.Name = Encoding.Unicode.GetString(buffers.ToArray()).Replace("\0", "");
            }
        }

        /// <summary>
        /// 通过目录获取文件信息
        /// </summary>
        /// <param name="directorys"></param>
        /// <returns></returns>
        private FileItem CreateData(List<DirectoryItem> directorys)
        {
            // Cluster numbers start at 2. Example: data at sector 548, cluster 5, 4 sectors per
            // cluster and 512 bytes per sector give (548 + 3 * 4) * 512 = 286720.
            var dir = new FileItem()
            {
                IsDeleted = directorys[0].IsDeleted,
                BeginPosition = ((DataBeginSector + (directorys[0].ClusterBeginIndex - 2) * SectorCountPerCluster) * LengthPerSector),
                Length = directorys[0].Length,
                IsFile = directorys[0].DocumentType == DirectoryType.File
            };

            var createTime = directorys[0].GetDateTime();
            if (createTime.HasValue)
                dir.CreateTime = createTime.Value;
            // A lone short entry becomes name plus lower-cased extension; an empty result or "."
            // is replaced by a 32-character GUID string.
            if (directorys.Count == 1)
            {
                dir.FileName = directorys[0].Name + (string.IsNullOrEmpty(directorys[0].Extension) ? "" : "." + directorys[0].Extension.ToLower());
                if (string.IsNullOrEmpty(dir.FileName) || dir.FileName == ".")
                    dir.FileName = Guid.NewGuid().ToString("N");
            }
            else
            {
                // With long-name parts present only they form the name, starting from index 1; the
                // short name is ignored.
                for (int i = 1; i < directorys.Count; i++)
                {
                    dir.FileName += directorys[i].Name;
                }
            }

            RecordScanedPosition(dir.BeginPosition);

            dir.DataAddresses.Add(dir.BeginPosition);

            // hasReadSize counts bytes covered by addresses added so far and starts at one cluster
            // for the first address.
            var hasReadSize = SectorCountPerCluster * LengthPerSector;
            // Here clusters are assumed contiguous. Example: length 5000 with 2048-byte clusters
            // adds addresses until 6144 bytes are covered, three in total.
            if (dir.IsDeleted || _isScanFortmatedData)
            {
                var position = dir.BeginPosition;
                var eachRead = SectorCountPerCluster * LengthPerSector;
                for (; hasReadSize < dir.Length; hasReadSize += SectorCountPerCluster * LengthPerSector)
                {
                    position += eachRead;
                    dir.DataAddresses.Add(position);

                    RecordScanedPosition(position);
                }
            }
            else
            {
                // A cluster index outside the loaded cluster list drops the entry; the caller then
                // keeps its pending entries.
                if (directorys[0].ClusterBeginIndex >= Clusters.Count)
                    return null;

                dir.FirstCluster = Clusters[(int)directorys[0].ClusterBeginIndex];
                // Stores the offset of the group's first entry on disk, read by the recursion
                // check in ScanDeletedData.
                dir.FirstCluster.directoryPosition = directorys.Last().Position;

                dir.DirectoryPosition = directorys.Last().Position;

                // Follows the cluster chain until it ends or enough clusters cover the file
                // length.
                var cluster = dir.FirstCluster.nextCluster;
                while (cluster != null)
                {
                    var position = (DataBeginSector + (cluster.index - 2) * SectorCountPerCluster) * LengthPerSector;
                    dir.DataAddresses.Add(position);

                    RecordScanedPosition(position);

                    hasReadSize += SectorCountPerCluster * LengthPerSector;
                    if (hasReadSize >= dir.Length)
                        break;

                    cluster = cluster.nextCluster;
                }
            }

            return dir;
        }

        /// <summary>
        /// Adds a byte offset only once, so ScanedPosition stays free of duplicates.
        /// </summary>
        private void RecordScanedPosition(long position)
        {
            if (!ScanedPosition.Contains(position))
                ScanedPosition.Add(position);
        }
    }
}
