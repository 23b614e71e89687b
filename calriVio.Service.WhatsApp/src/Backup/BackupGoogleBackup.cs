/*
 * Copies WhatsApp data from a local app-data folder into a backup folder, using an HTTP client for
 * the device at the given address to list media and contacts and to export media. Backup copies
 * msgstore.db first, then each media entry that has both a UUID and a file path, then writes
 * media.json and contact.json. Progress is reported after the database and after each copied media
 * item. Any exception ends the run, and CompleteEvent then fires once with false; otherwise it
 * fires once with true, always with the backup path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Core.AndroidSupport.Communicate.WhatsApp;
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using Newtonsoft.Json;
using Utilities.FileOperation;

namespace calriVio.Service.WhatsApp.Backup
{
    public class BackupGoogleBackup
    {
        /// <summary>
        /// Arguments are the percentage, the items done so far, and the total.
        /// </summary>
        public event Action<double, int, int> ProcessCountEvent;
        public event Action<bool, string> CompleteEvent;

        private string _ip;

        private string _googlePath;
        private string _backupPath;

        public BackupGoogleBackup(string ip, string googlePath, string backupPath)
        {
            _ip = ip;
            _googlePath = googlePath;
            _backupPath = backupPath;
        }

        public List<MediaData> GetWhatsAppMediaDatas()
        {
            var datas = new HttpWhatsApp(_ip).GetWhatsAppMediaDatas();
            return datas;
        }

        public List<WhatsAppContactData> GetWhatsAppContactDatas()
        {
            var data = new HttpWhatsApp(_ip).GetWhatsAppContactDatas();
            return data;
        }

        public void Backup()
        {
            try
            {
                var MediaDatas = GetWhatsAppMediaDatas();
                // Entries skipped later are still counted here, so the total includes them.
                int totalCount = (MediaDatas != null ? MediaDatas.Count : 0) + 1; //Media count + DB
                int currentCount = 0;

                var http = new HttpWhatsApp(_ip);

                if (!Directory.Exists(_backupPath))
                {
                    Directory.CreateDirectory(_backupPath);
                }

                FileTool.CopyFile(Path.Combine(_googlePath, "files", "Databases", "msgstore.db"), Path.Combine(_backupPath, "msgstore.db"));
                currentCount += 1;
                OnTransferProcess(currentCount, totalCount);

                var mediaDir = CreateFolder(_backupPath, "Media");

                if (MediaDatas != null)
                {
                    foreach (var item in MediaDatas)
                    {
                        if (!string.IsNullOrEmpty(item.mediaJobUuid) && !string.IsNullOrEmpty(item.filePath))
                        {
                            // Target layout is Media/<jid>/<first UUID char>/<second UUID char>,
                            // so UUID "ab12" goes to Media/<jid>/a/b. A UUID shorter than two
                            // characters makes Substring throw, which fails the whole backup.
                            var fileFolder = Path.Combine(mediaDir, item.key_remote_jid, item.mediaJobUuid.Substring(0, 1), item.mediaJobUuid.Substring(1, 1));
                            var fileName = item.mediaJobUuid + TryGetExtension(item.filePath);

                            var filePath = Path.Combine(fileFolder, fileName);
                            // Keeps the device path from "Media/" onward. If "Media/" is absent,
                            // IndexOf returns -1 and Substring throws, failing the whole backup.
                            var androidCopyPath = item.filePath.Substring(item.filePath.IndexOf("Media/"));
                            var sourcePath = Path.Combine(_googlePath, "files", androidCopyPath);
                            // Both resolved paths must stay inside their base folders. An entry
                            // that escapes is skipped, and no progress is reported for it.
                            if (!IsUnderFolder(mediaDir, filePath) || !IsUnderFolder(Path.Combine(_googlePath, "files"), sourcePath))
                            {
                                Trace.TraceInformation("Skip WhatsApp media outside backup folders: " + item.mediaJobUuid);
                                continue;
                            }

                            CreateFolder(fileFolder, "");
                            FileTool.CopyFile(sourcePath, filePath);

                            http.ExportMedia(item.filePath, filePath);

                            currentCount += 1;
                            OnTransferProcess(currentCount, totalCount);

                            // The device path is kept, and filePath becomes relative to the backup
                            // root. For example, "C:\bak\Media\j\a\b\ab.jpg" becomes
                            // "\Media\j\a\b\ab.jpg", keeping the leading separator.
                            item.androidToAndroidPath = item.filePath;
                            item.filePath = filePath.Replace(_backupPath, "");
                        }
                    }

                    // Serialized after the loop, so copied entries carry the rewritten paths and
                    // skipped entries keep their original ones.
                    SaveBak("media.json", JsonConvert.SerializeObject(MediaDatas));
                }

                var contacts = GetWhatsAppContactDatas();
                SaveBak("contact.json", JsonConvert.SerializeObject(contacts));
            }
            catch (Exception e)
            {
                Trace.TraceInformation("Backup WhatsApp data failed: " + e.Message);
                CompleteEvent?.Invoke(false, _backupPath);
                return;
            }

            CompleteEvent?.Invoke(true, _backupPath);
        }

        private static bool IsUnderFolder(string baseFolder, string path)
        {
            // The trailing separator stops a sibling such as "C:\bak\MediaX" from matching the
            // base "C:\bak\Media". The comparison ignores case.
            var basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void SaveBak(string name, string data)
        {
            File.WriteAllText(Path.Combine(_backupPath, name), data);
        }

        /// <summary>
        /// Uses Path.GetExtension, and falls back to scanning for the last dot when that throws or
        /// returns empty. A dot at index 0 is ignored. A candidate containing a separator, such as
        /// ".d/file" from "dir.d/file", yields "".
        /// </summary>
        public static string TryGetExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";

            string extension = "";
            try
            {
                extension = Path.GetExtension(path);
            }
            catch (Exception)
            {
                extension = "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                try
                {
                    var index = path.LastIndexOf(".");
                    if (index > 0)
                    {
                        extension = path.Substring(index, path.Length - index);
                        if (extension.Contains("\\") || extension.Contains("/"))
                        {
                            extension = "";
                        }
                    }
                }
                catch
                {
                    extension = "";
                }
            }
            return extension;
        }

        private void OnTransferProcess(int currentCount, int totalCOunt)
        {
            // The fraction is rounded to two places before scaling, so 1 of 3 gives 0.333, then
            // 0.33, then about 33.
            var p = (double)currentCount / totalCOunt;
            p = Math.Round(p, 2);
            p *= 100;
            ProcessCountEvent?.Invoke(p, currentCount, totalCOunt);
        }

        /// <summary>
        /// With an empty sub, the folder itself is created if missing and returned.
        /// </summary>
        private string CreateFolder(string folder, string sub)
        {
            folder = Path.Combine(folder, sub);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            return folder;
        }
    }
}
