using Core.PartitionScan.Enum;
using PartitionScan.Model;
using PartitionScan.Partition;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace PartitionScan.Utilities
{
    /// <summary>
    /// Watches the removable disks, creates the scanner for a disk's partition and sorts file extensions into types.
    /// </summary>
    public class PartitionTool
    {
        private static readonly Lazy<PartitionTool> _instance = new Lazy<PartitionTool>(() => new PartitionTool());
        public static PartitionTool Instance { get { return _instance.Value; } }

        public event Action<RemovableDisk> AvailableDiskChanged;

        public List<RemovableDisk> ConnectedDisk { get; private set; } = new List<RemovableDisk>();

        public List<FileFilter> FileFiliter { get; private set; } = new List<FileFilter>();

        public bool IsHasDriver { get { return ConnectedDisk.Any(p => p.IsAvailable); } }

        private Timer _diskTimer;

        private PartitionTool()
        {
            CheckDisk();
            _diskTimer = new Timer(p => CheckDisk(), null, 2000, 2000);
        }

        public void GetFileFilter()
        {
            FileFiliter = new List<FileFilter>()
            {
                new FileFilter() { Type = FileType.Photo, Extensiones = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".webp", ".heic" } },
                new FileFilter() { Type = FileType.Audio, Extensiones = { ".mp3", ".wav", ".wma", ".aac", ".m4a", ".amr", ".ogg", ".opus", ".flac" } },
                new FileFilter() { Type = FileType.Video, Extensiones = { ".mp4", ".avi", ".mov", ".wmv", ".mkv", ".3gp", ".flv", ".m4v", ".mpg" } },
                new FileFilter() { Type = FileType.Document, Extensiones = { ".txt", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".pdf", ".rtf", ".csv" } },
            };
        }

        public FileType MatchFileCategory(string extension)
        {
            var filter = FileFiliter.FirstOrDefault(p => p.Extensiones.Contains(extension?.ToLower()));
            return filter == null ? FileType.Unknown : filter.Type;
        }

        /// <summary>
        /// Reads the boot sector of a disk letter (or image path) and gives the scanner for its file system, or null.
        /// </summary>
        public PartitionBase CreatePartitionClass(string diskLetter)
        {
            var head = new byte[512];
            try
            {
                var path = diskLetter.Length == 1 ? @"\\.\" + diskLetter + ":" : diskLetter;
                using (var stream = diskLetter.Length == 1
                    ? new FileStream(API.WinAPI.CreateFileA(path, 0x80000000, 3, IntPtr.Zero, 3, 0, IntPtr.Zero), FileAccess.Read)
                    : new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Read(head, 0, head.Length);
                }
            }
            catch (Exception)
            {
                return null;
            }
            if (Encoding.ASCII.GetString(head, 82, 5) == "FAT32") return new PartitionFAT32();
            if (Encoding.ASCII.GetString(head, 54, 5) == "FAT16") return new PartitionFAT16();
            if (Encoding.ASCII.GetString(head, 3, 4) == "NTFS") return new PartitionNTFS();
            return null;
        }

        public void RefreshDisk(RemovableDisk disk)
        {
            try
            {
                var drive = new DriveInfo(disk.DiskLetter);
                disk.DiskName = drive.VolumeLabel;
                disk.TotalSize = drive.TotalSize;
                disk.FreeSize = drive.AvailableFreeSpace;
                disk.Format = drive.DriveFormat;
            }
            catch (IOException)
            {
                disk.IsAvailable = false;
            }
        }

        private void CheckDisk()
        {
            var letters = DriveInfo.GetDrives().Where(p => p.DriveType == DriveType.Removable && p.IsReady)
                .Select(p => p.Name.Substring(0, 1)).ToList();
            foreach (var disk in ConnectedDisk.Where(p => !letters.Contains(p.DiskLetter)).ToList())
            {
                ConnectedDisk.Remove(disk);
                disk.ChangeType = DiskStatusType.Remove;
                AvailableDiskChanged?.Invoke(disk);
            }
            foreach (var letter in letters.Where(p => !ConnectedDisk.Any(d => d.DiskLetter == p)))
            {
                var disk = new RemovableDisk(letter) { ChangeType = DiskStatusType.Connection };
                RefreshDisk(disk);
                ConnectedDisk.Add(disk);
                AvailableDiskChanged?.Invoke(disk);
            }
        }
    }
}
