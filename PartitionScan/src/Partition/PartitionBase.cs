using PartitionScan.API;
using PartitionScan.Enum;
using PartitionScan.Model.FAT;
using PartitionScan.Model.PartitionData;
using PartitionScan.Model.Recover;
using PartitionScan.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace PartitionScan.Partition
{
    public abstract class PartitionBase
    {
        public event Action<FileItem> ScanSignleFile;
        public event Action<double> ScanProgress;
        public event Action<FileItem> ScanFinished;
        public event Action<TimeSpan> RemainingTimeChanged;
        public event Action<double> RecoverProgress;
        public event Action<RecoverySignleFile> RecoverSignleFile;
        public event Action<RecoverResult> RecoveryFinished;

        public PartitionType PartitionType { get; protected set; }

        protected byte[] Head;
        protected long LengthPerSector;
        protected long SectorCountPerCluster;
        protected long ReservedAreaSectorCount;
        protected int FATCount;
        protected long DirectoryRecordCount;
        protected long SectorCountPerFAT;
        protected long SectorTotalCount;
        protected long FATBeginSector;
        protected long RootDirectoryBeginSector;
        protected long DataBeginSector;

        protected long _currentPosition;
        protected bool _isScanFortmatedData;
        protected RemainingTime _remainingTime;
        protected FileItem RootDocument;
        protected int CurrentFindedIndex;
        protected List<Cluster> Clusters = new List<Cluster>();
        protected HashSet<long> ScanedPosition = new HashSet<long>();
        protected bool IsSkip;

        private Stream _stream;
        private readonly ManualResetEvent _running = new ManualResetEvent(true);

        protected abstract void InitializeDisk();
        protected abstract void ScanDeletedData(FileItem directory, long fromSector, bool isChild);
        protected abstract void ScanFormatedData(FileItem directory, long fromSector, bool isChild);
        protected abstract DirectoryItem AnalysisSignleDocument();

        /// <summary>
        /// Opens a disk by its letter (raw volume) or a partition image by its path, and reads its boot sector.
        /// </summary>
        public bool Open(string diskLetter)
        {
            try
            {
                _stream?.Dispose();
                if (diskLetter.Length == 1)
                {
                    // GENERIC_READ, FILE_SHARE_READ | FILE_SHARE_WRITE, OPEN_EXISTING
                    var handle = WinAPI.CreateFileA(@"\\.\" + diskLetter + ":", 0x80000000, 3, IntPtr.Zero, 3, 0, IntPtr.Zero);
                    if (handle.IsInvalid) return false;
                    _stream = new FileStream(handle, FileAccess.Read);
                }
                else
                {
                    _stream = new FileStream(diskLetter, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                LengthPerSector = 0;
                Head = new byte[512];
                ReadData(Head, 0);
                InitializeDisk();
                return true;
            }
            catch (Exception ex)
            {
                WriteInfomation("open partition failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Scans the partition: the directory tree with its deleted entries, or every sector for formatted data.
        /// </summary>
        public void ScanPartition(bool isScanFormatedData)
        {
            _isScanFortmatedData = isScanFormatedData;
            IsSkip = false;
            CurrentFindedIndex = 0;
            ScanedPosition.Clear();
            RootDocument = new FileItem() { IsRoot = true };
            ReadFAT();
            if (isScanFormatedData)
                ScanFormatedData(RootDocument, RootDirectoryBeginSector, false);
            else
                ScanDeletedData(RootDocument, RootDirectoryBeginSector, false);
            ScanFinished?.Invoke(RootDocument);
        }

        private void ReadFAT()
        {
            Clusters = new List<Cluster>();
            int entryLength = PartitionType == PartitionType.FAT16 ? 2 : 4;
            if (PartitionType != PartitionType.FAT16 && PartitionType != PartitionType.FAT32) return;
            var fat = new byte[SectorCountPerFAT * LengthPerSector];
            ReadData(fat, FATBeginSector * LengthPerSector);
            for (int i = 0; i + entryLength <= fat.Length; i += entryLength)
            {
                int value = (int)(GetInt64FromByte(fat, i, entryLength) & 0x0FFFFFFF);
                Clusters.Add(new Cluster() { index = i / entryLength, position = FATBeginSector + i / LengthPerSector, value = value });
            }
            foreach (var cluster in Clusters)
            {
                if (cluster.value >= 2 && cluster.value < Clusters.Count)
                {
                    cluster.nextCluster = Clusters[cluster.value];
                    cluster.nextCluster.previousCluster = cluster;
                }
            }
        }

        /// <summary>
        /// Writes the files under the given item into the folder, following each file's data addresses.
        /// </summary>
        public void Recover(FileItem root, string saveFolderPath)
        {
            IsSkip = false;
            var result = new RecoverResult() { totalCount = root.IsFile ? 1 : root.FileCount, totalLength = root.GetLength() };
            try
            {
                Directory.CreateDirectory(saveFolderPath);
                if (new DriveInfo(Path.GetPathRoot(Path.GetFullPath(saveFolderPath))).AvailableFreeSpace < result.totalLength)
                    result.resultType = RecoverResultType.SpaceNotEnough;
                else
                    RecoverItem(root, saveFolderPath, result);
            }
            catch (IOException ex)
            {
                WriteInfomation("recover failed: " + ex.Message);
                result.resultType = RecoverResultType.DiskLost;
            }
            if (IsSkip) result.resultType = RecoverResultType.Skip;
            RecoveryFinished?.Invoke(result);
        }

        private void RecoverItem(FileItem item, string folder, RecoverResult result)
        {
            if (!item.IsFile)
            {
                if (!item.IsRoot) folder = Path.Combine(folder, item.FileName.TrimEnd(' ', '.'));
                Directory.CreateDirectory(folder);
                foreach (var child in item.Child)
                {
                    if (IsSkip) return;
                    RecoverItem(child, folder, result);
                }
                return;
            }
            var signle = new RecoverySignleFile() { fileName = item.FileName, fileLength = item.Length };
            long clusterLength = SectorCountPerCluster * LengthPerSector;
            using (var output = File.Create(Path.Combine(folder, item.FileName)))
            {
                foreach (var address in item.DataAddresses)
                {
                    CheckThread();
                    if (IsSkip) break;
                    var buffer = new byte[Math.Min(clusterLength, item.Length - output.Length)];
                    if (buffer.Length <= 0) break;
                    ReadData(buffer, address);
                    output.Write(buffer, 0, buffer.Length);
                    signle.recoveryedLength = output.Length;
                    result.recoveredLength += buffer.Length;
                    RecoverSignleFile?.Invoke(signle);
                    RecoverProgress?.Invoke(result.totalLength > 0 ? result.recoveredLength / result.totalLength * 100 : 100);
                }
            }
            if (!IsSkip) result.successCount++;
        }

        public void Pause()
        {
            _running.Reset();
        }

        public void Continue()
        {
            _running.Set();
        }

        /// <summary>
        /// Pauses the work, asks whether to stop it, and stops it only when the request answers true.
        /// </summary>
        public void SkipThread(Func<bool> request)
        {
            Pause();
            IsSkip = request();
            Continue();
        }

        public void SkipThreadWithoutRequest()
        {
            IsSkip = true;
            Continue();
        }

        protected void CheckThread()
        {
            _running.WaitOne();
        }

        protected void ReadData(byte[] buffer, long position)
        {
            // Raw volumes are read in whole sectors, so the sectors around the wanted bytes are read.
            long sector = LengthPerSector > 0 ? LengthPerSector : 512;
            long begin = position / sector * sector;
            var data = new byte[(position + buffer.Length - begin + sector - 1) / sector * sector];
            _stream.Seek(begin, SeekOrigin.Begin);
            int read = 0, count;
            while (read < data.Length && (count = _stream.Read(data, read, data.Length - read)) > 0) read += count;
            Array.Copy(data, position - begin, buffer, 0, buffer.Length);
        }

        protected long GetInt64FromByte(byte[] data, int offset, int length, bool isLittleEndian = true)
        {
            long value = 0;
            for (int i = 0; i < length; i++)
            {
                value = (value << 8) | data[isLittleEndian ? offset + length - 1 - i : offset + i];
            }
            return value;
        }

        protected byte[] GetBytes(byte[] data, int offset, int length)
        {
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            return bytes;
        }

        protected bool IsPosititionScaned(long position)
        {
            return ScanedPosition.Contains(position);
        }

        /// <summary>
        /// Removes from the target tree every entry the existing tree holds.
        /// </summary>
        protected void RemoveExists(FileItem exists, FileItem target)
        {
            var keys = new HashSet<string>();
            CollectKeys(exists, keys);
            RemoveKeys(target, keys);
        }

        private void CollectKeys(FileItem item, HashSet<string> keys)
        {
            foreach (var child in item.Child)
            {
                keys.Add(child.BeginPosition + "|" + child.FileName);
                CollectKeys(child, keys);
            }
        }

        private void RemoveKeys(FileItem item, HashSet<string> keys)
        {
            item.Child.RemoveAll(p => keys.Contains(p.BeginPosition + "|" + p.FileName));
            item.Child.ForEach(p => RemoveKeys(p, keys));
        }

        protected void SetAsDeleted(FileItem item)
        {
            item.Child.ForEach(p =>
            {
                p.IsDeleted = true;
                SetAsDeleted(p);
            });
        }

        protected void OnScanSignleFile(FileItem item)
        {
            ScanSignleFile?.Invoke(item);
        }

        protected void OnScanProgress(double progress)
        {
            _remainingTime?.Update(progress);
            ScanProgress?.Invoke(progress * 100);
        }

        protected void OnRemainingTimeChanged(TimeSpan time)
        {
            RemainingTimeChanged?.Invoke(time);
        }

        protected void WriteInfomation(string message, int level = 0)
        {
            Trace.WriteLine(new string(' ', level * 4) + message);
        }
    }
}
