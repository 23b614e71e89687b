/*
 * Copies one Android device's WhatsApp data into a local folder and reports progress and
 * completion through events. Backup drives the run: it exports the database through HttpWhatsApp,
 * calls GetWhatsAppDatas to decode media and contact records from msgstore.db, downloads each
 * media file that the device reports as present, then writes both record lists as JSON.
 * GetWhatsAppDatas depends on Export having already written msgstore.db under the backup path.
 * Progress counts one step for the export plus one per media record that reaches a download
 * decision.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Core.AndroidSupport.Communicate.WhatsApp;
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using calriVio.Service.WhatsApp.JavaBeanParse;
using Newtonsoft.Json;
using Project.DB.DataAccessBase.Database;
using Project.DB.WhatsApp;
using Project.DB.WhatsApp.AndroidEntity;

namespace calriVio.Service.WhatsApp.Backup
{
    public class BackupAndroid
    {
        #region

        private string _ip;
        /// <summary>
        /// Raised with (percent, current step, total steps); the percent is rounded to whole
        /// numbers by OnTransferProcess.
        /// </summary>
        public event Action<double, int, int> ProcessCountEvent;

        /// <summary>
        /// Raised once per Backup call: true with the backup path on success, false if any
        /// exception escaped the run.
        /// </summary>
        public event Action<bool, string> CompleteEvent;

        private string _backupPath;

        public BackupAndroid(string ip, string backupPath)
        {
            _ip = ip;
            _backupPath = backupPath;
        }

        public void GetWhatsAppDatas(ref List<MediaData> mediaDatas,
            ref List<WhatsAppContactData> whatsAppContactDatas)
        {
            // Both lists are replaced here, so whatever the caller passed in is discarded.
            mediaDatas = new List<MediaData>();
            whatsAppContactDatas = new List<WhatsAppContactData>();
            var androidWhatsAppDb = new AndroidWhatsAppDb(Path.Combine(_backupPath, "msgstore.db"));
            // Triggers are dropped for the read and recreated before the commit, so the database
            // ends the transaction with its triggers in place; the checkpoint runs after the
            // commit.
            androidWhatsAppDb.BeginTran();
            androidWhatsAppDb.ClearTrigger();
            var messages = androidWhatsAppDb.GetMessages();
            androidWhatsAppDb.CreateTrigger();
            androidWhatsAppDb.CommitTran();
            androidWhatsAppDb.CheckPoint();
            foreach (var item in messages)
            {
                var thum_image = item.thumb_image;
                if (thum_image != null)
                {
                    ParseJavaBean parseJavaBean = new ParseJavaBean(thum_image);
                    var jsBean = parseJavaBean.execute();
                    MediaData realMediaData = new MediaData();
                    // Only thumb_image blobs whose serialized class is com.whatsapp.MediaData
                    // become media records; other classes are parsed and then ignored.
                    if (jsBean.name == "com.whatsapp.MediaData")
                    {
                        try
                        {
                            // First throws if there is no "file" field, and the value-type casts
                            // below throw when their field is missing or null; in either case the
                            // catch logs it and this message adds no media record.
                            if (jsBean.fieIds.First(p => p.name == "file").fieIds != null)
                            {
                                // The device-relative path from the nested "file" object is joined
                                // to the fixed device prefix, so Backup can later find the
                                // "/Media/" segment in it.
                                realMediaData.filePath = "/storage/emulated/0/WhatsApp/" +
                                                         (string) jsBean.fieIds.First(p => p.name == "file").fieIds.First(
                                                             p => p.name == "path").data;
                            }

                            realMediaData.autodownloadRetryEnabled =
                                (bool) jsBean.fieIds.FirstOrDefault(p => p.name == "autodownloadRetryEnabled")?.data;
                            realMediaData.cipherKeyBase64 = (byte[]) jsBean.fieIds.FirstOrDefault(p =>
                                p.name == "cipherKey")?.data;
                            realMediaData.directPath =
                                (string) jsBean.fieIds.FirstOrDefault(p => p.name == "directPath")?.data;
                            realMediaData.fileSize = (long) jsBean.fieIds.FirstOrDefault(p => p.name == "fileSize")
                                ?.data;
                            realMediaData.gifAttribution =
                                (int) jsBean.fieIds.FirstOrDefault(p => p.name == "gifAttribution")?.data;
                            realMediaData.hasStreamingSidecar =
                                (bool) jsBean.fieIds.FirstOrDefault(p => p.name == "hasStreamingSidecar")?.data;
                            realMediaData.height = (int) jsBean.fieIds.FirstOrDefault(p => p.name == "height")?.data;
                            realMediaData.hmacKeyBase64 = (byte[]) jsBean.fieIds.FirstOrDefault(p =>
                                p.name == "hmacKey")?.data;
                            realMediaData.ivBase64 = (byte[]) jsBean.fieIds.FirstOrDefault(p => p.name == "iv")?.data;
                            realMediaData.key_remote_jid = item.key_remote_jid;
                            realMediaData.mediaJobUuid =
                                (string) jsBean.fieIds.FirstOrDefault(p => p.name == "mediaJobUuid")?.data;
                            realMediaData.mediaKeyBase64 = (byte[]) jsBean.fieIds.FirstOrDefault(p =>
                                p.name == "mediaKey")?.data;
                            realMediaData.progress = (long) jsBean.fieIds.FirstOrDefault(p => p.name == "progress")
                                ?.data;
                            realMediaData.showDownloadedBytes =
                                (bool) jsBean.fieIds.FirstOrDefault(p => p.name == "showDownloadedBytes")?.data;
                            realMediaData.thumbnailHeightWidthRatio =
                                (float) jsBean.fieIds.FirstOrDefault(p => p.name == "thumbnailHeightWidthRatio")
                                    ?.data;
                            realMediaData.transcoded =
                                (bool) jsBean.fieIds.FirstOrDefault(p => p.name == "transcoded")?.data;
                            realMediaData.transferred =
                                (bool) jsBean.fieIds.FirstOrDefault(p => p.name == "transferred")?.data;
                            realMediaData.width = (int) jsBean.fieIds.FirstOrDefault(p => p.name == "width")?.data;
                            realMediaData._id = item._id;
                            mediaDatas.Add(realMediaData);
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.Message);
                        }
                    }
                }

                var raw_data = item.raw_data;

                // Contact records come only from messages with media_wa_type 14 and non-null
                // raw_data; the parsed data must be a list of strings, or the casts throw out of
                // this method.
                if (item.media_wa_type == 14 && raw_data != null)
                {
                    ParseJavaBean parseJavaBean = new ParseJavaBean(raw_data);
                    var jsBean = parseJavaBean.execute();
                    WhatsAppContactData whatsAppContactData = new WhatsAppContactData();
                    whatsAppContactData.contactList = new List<string>();
                    for (var i = 0; i < ((List<object>) jsBean.data).Count; i++)
                    {
                        whatsAppContactData.contactList.Add((string) ((List<object>) jsBean.data)[i]);
                    }

                    whatsAppContactData._id = item._id;
                    whatsAppContactDatas.Add(whatsAppContactData);
                }
            }
        }

        public void Backup()
        {
            try
            {
                var httpWhatsApp = new HttpWhatsApp(_ip);
                if (!Directory.Exists(_backupPath))
                {
                    Directory.CreateDirectory(_backupPath);
                }

                httpWhatsApp.Export(_backupPath);
                List<MediaData> mediaDatas = null;
                List<WhatsAppContactData> whatsAppContactDatas = null;
                GetWhatsAppDatas(ref mediaDatas, ref whatsAppContactDatas);
                int currentCount = 0;
                // The extra step stands for the export already finished; for example 3 media
                // records give a total of 4, and the first report is 1/4, or 25 percent.
                int totalCount = mediaDatas != null ? mediaDatas.Count + 1 : 1;
                currentCount++;
                OnTransferProcess(currentCount, totalCount);
                var mediaPath = CreateFolder(_backupPath, "Media");
                if (mediaDatas != null)
                {
                    List<string> existWhatsAppMediaData = new List<string>();
                    foreach (var mediaData in mediaDatas)
                    {
                        existWhatsAppMediaData.Add(mediaData.filePath);
                    }

                    // The full list of device paths is swapped for the subset the device reports
                    // as existing, which decides below which files are downloaded.
                    existWhatsAppMediaData = httpWhatsApp.GetWhatsAppExistMediaData(existWhatsAppMediaData);
                    foreach (var mediaData in mediaDatas)
                    {
                        if (!string.IsNullOrEmpty(mediaData.mediaJobUuid) && !string.IsNullOrEmpty(mediaData.filePath))
                        {
                            string path = "";
                            if (mediaData.mediaJobUuid.Length > 1)
                            {
                                // The part after "/Media/" (7 characters) is kept, so
                                // "/storage/emulated/0/WhatsApp/Media/WhatsApp Images/a.jpg" maps
                                // to the local folder Media/WhatsApp Images.
                                var directory = Path.Combine(mediaPath,
                                    Path.GetDirectoryName(mediaData.filePath.Substring(
                                        mediaData.filePath.IndexOf("/Media/") + 7)));
                                var fileName = Path.GetFileName(mediaData.filePath);
                                path = Path.Combine(directory, fileName);
                                // A path that resolves outside the local Media folder, for example
                                // via "..", is not created or downloaded, but it still advances
                                // the progress count.
                                if (!IsInsideFolder(mediaPath, path))
                                {
                                    currentCount++;
                                    OnTransferProcess(currentCount, totalCount);
                                    continue;
                                }

                                CreateFolder(directory, "");
                                // Files the device did not list as existing are not downloaded,
                                // yet the record's filePath is still rewritten to the local path
                                // below.
                                if (existWhatsAppMediaData.Find(f => f == mediaData.filePath)!=null)
                                {
                                    httpWhatsApp.ExportMedia(mediaData.filePath, path);
                                }

                                currentCount++;
                                OnTransferProcess(currentCount, totalCount);
                                // The device path is kept in androidToAndroidPath before filePath
                                // is pointed at the local copy, so media.json carries both.
                                mediaData.androidToAndroidPath = mediaData.filePath;
                                mediaData.filePath = path;
                            }
                        }
                    }


                    SaveBak("media.json", JsonConvert.SerializeObject(mediaDatas));
                }

                // contact.json is written whether or not any media records were found.
                SaveBak("contact.json", JsonConvert.SerializeObject(whatsAppContactDatas));
            }
            catch (Exception ex)
            {
                // Every failure, from the export through the JSON writes, ends here and reports
                // false instead of rethrowing.
                Trace.TraceInformation("Backup WhatsApp data failed: " + ex.Message);
                CompleteEvent?.Invoke(false, _backupPath);
                return;
            }

            CompleteEvent?.Invoke(true, _backupPath);
        }

        /// <summary>
        /// Appending a separator to the root stops a sibling such as "Media2" from passing as
        /// inside "Media"; the comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(folder)
                           .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) +
                       Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Overwrites any existing file of the same name in the backup folder.
        /// </summary>
        private void SaveBak(string name, string data)
        {
            File.WriteAllText(Path.Combine(_backupPath, name), data);
        }

        /// <summary>
        /// Returns "" for null or empty input, and also when no extension is found.
        /// </summary>
        public static string TryGetExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }

            string currentExtension = "";
            try
            {
                // Path.GetExtension can throw on characters it rejects, so that case falls through
                // to the manual search below.
                currentExtension = Path.GetExtension(path);
            }
            catch (Exception)
            {
                currentExtension = "";
            }

            if (string.IsNullOrEmpty(currentExtension))
            {
                try
                {
                    var sIndex = path.LastIndexOf(".");

                    // A dot at index 0 is not treated as an extension, and a match that still
                    // contains a separator, such as ".b/c" from "a.b/c", is rejected.
                    if (sIndex > 0)
                    {
                        currentExtension = path.Substring(sIndex, path.Length - sIndex);
                        if (currentExtension.Contains("\\") || currentExtension.Contains("/"))
                        {
                            currentExtension = "";
                        }
                    }
                }
                catch
                {
                    currentExtension = "";
                }
            }

            return currentExtension;
        }

        /// <summary>
        /// Rounds the ratio to two decimals before scaling, so 1 of 3 gives 0.33 and then 33.
        /// </summary>
        private void OnTransferProcess(int currentCount, int totalCOunt)
        {
            double process = (double) currentCount / (double) totalCOunt;
            process = Math.Round(process, 2);
            process = process * 100;
            ProcessCountEvent?.Invoke(process, currentCount, totalCOunt);
        }


        #endregion


        #region

        /// <summary>
        /// With an empty sub this only makes sure folder exists; it returns the combined path
        /// either way.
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

        #endregion
    }
}
