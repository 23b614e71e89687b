/*
 * Exports chosen Android device data to the PC. OnStartExport routes each category: media,
 * documents, albums and SMS attachments become DownloadModel entries fetched over HTTP from the
 * device's IP address, while calendar, contact, call, chat and social-attachment data are first
 * converted by a ConvertBase subclass and then written by a format exporter or pulled over ADB.
 * Files are exported before the other data, and both share one progress bar: downloads fill the
 * first (1 - otherDataProgressProportion) of it and the other data fills the rest. Failures and
 * skips go to ResultDataManager.Record, successes go to AddSuccessCount, and pause or skip
 * requests are forwarded to the active format exporter.
 */
using Google.Protobuf.Collections;
using Core.Downloader.Business;
using Core.Downloader.Events;
using Project.Enums.Data;
using Service.Android.Device;
using Service.Export.ExportFormat;
using Service.Export.Model;
using Service.Export.Model.SocailModel;
using Service.Export.ExportService.Android.DataConvert;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Utilities;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.Converts;
using Utilities.Extensions;
using Utilities.FileOperation;
using Utilities.ThreadOperation;
using DB.AndroidDataBase.Model.InfomationModel;

namespace Service.Export.ExportService.Android
{
    public class ExportToPCService : ExportBase
    {
        #region construction
        /// <summary>
        /// Stores the device serial number and the data to export per category; categories whose
        /// list is null are skipped when export starts.
        /// </summary>
        public ExportToPCService(string deviceNumber, Dictionary<DataCategory, List<object>> data)
        {
            _deviceNumber = deviceNumber;
            _exportData = data;
        }
        #endregion


        #region IExportToAndroid Member

        /// <summary>
        /// Format exporter of the category ExportOther is working on, kept so OnCurretnThreadSkiped
        /// and OnThreadPaused can forward to it; it is reset to null at the start of each category.
        /// </summary>
        private EFormatBase exportService;

        /// <summary>
        /// Splits the export data into a flat download list and a dictionary of converted models,
        /// then runs ExportFile before ExportOther, so the progress split set here applies to both.
        /// Categories not named in the switch are left out of the export. Keys come from a
        /// dictionary, so otherData.Add never meets a duplicate.
        /// </summary>
        protected override void OnStartExport()
        {
            var files = new List<DownloadModel>();
            var otherData = new Dictionary<DataCategory, List<object>>();
            foreach (var data in _exportData)
            {
                if (null == data.Value)
                    continue;
                ConvertBase converter;
                switch (data.Key)
                {
                    case DataCategory.Music:
                    case DataCategory.Video:
                    case DataCategory.Photo:
                    case DataCategory.PdfFile:
                    case DataCategory.EPubFile:
                    case DataCategory.MsWordFile:
                    case DataCategory.MsPptFile:
                    case DataCategory.Album:
                    case DataCategory.SMSUnsupportAttachment:
                        files.AddRange(CreateExportFiles(data));
                        break;
                    case DataCategory.SMS:
                    case DataCategory.WeChatChat:
                    case DataCategory.KakaoTalkChat:
                        // Chat conversion also produces attachment download entries. They are read
                        // from the converter after conversion and queued with the other files, so
                        // they go through the HTTP download path.
                        converter = new ConvertChat();
                        otherData.Add(data.Key, converter.ConvertToExportToPCModel(data.Value));
                        files.AddRange(((ConvertChat)converter).Attachments);
                        break;
                    case DataCategory.Calendar:
                        converter = new ConvertCalendar();
                        otherData.Add(data.Key, converter.ConvertToExportToPCModel(data.Value));
                        break;
                    case DataCategory.Contact:
                    case DataCategory.ContactSIM:
                        converter = new ConvertContact();
                        otherData.Add(data.Key, converter.ConvertToExportToPCModel(data.Value));
                        break;
                    case DataCategory.Call:
                        converter = new ConvertCallLog();
                        otherData.Add(data.Key, converter.ConvertToExportToPCModel(data.Value));
                        break;
                    case DataCategory.KakaoTalkAttachment:
                    case DataCategory.WeChatAttachment:
                        converter = new ConvertSocialAttachment();
                        otherData.Add(data.Key, converter.ConvertToExportToPCModel(data.Value));
                        break;
                }
            }
            // When converted data exists, files get 80% of the bar and the other data 20%; when
            // there is none, the files fill the whole bar. Example: with 0.2, a finished file
            // phase reports 80.
            otherDataProgressProportion = otherData.Count == 0 ? 0 : 0.2;

            ExportFile(files);
            ExportOther(otherData);
        }

        /// <summary>
        /// Builds download entries by casting each item to the device type its category carries, so
        /// an item of another type throws InvalidCastException. Categories without a case, or with
        /// an empty case, give an empty list.
        /// </summary>
        private List<DownloadModel> CreateExportFiles(KeyValuePair<DataCategory, List<object>> data)
        {
            var files = new List<DownloadModel>();
            switch (data.Key)
            {
                case DataCategory.Video:
                case DataCategory.Music:
                    data.Value.ForEach(p =>
                    {
                        var item = (SELLEVEXMedia)p;
                        files.Add(new DownloadModel()
                        {
                            Category = data.Key,
                            FileName = item.MName,
                            DownloadUrl = item.MDownloadUrl,
                            FileSize = item.MSize,
                            Data = p
                        });
                    });
                    break;
                case DataCategory.PdfFile:
                case DataCategory.EPubFile:
                case DataCategory.MsWordFile:
                case DataCategory.MsPptFile:
                    data.Value.ForEach(p =>
                    {
                        var item = (SELLEVEXDocument)p;
                        files.Add(new DownloadModel()
                        {
                            Category = data.Key,
                            FileName = item.DName,
                            DownloadUrl = item.DDownloadUrl,
                            FileSize = item.DFileSize,
                            Data = p
                        });
                    });
                    break;
                case DataCategory.Photo:
                case DataCategory.Album:
                    data.Value.ForEach(p =>
                    {
                        var item = (SELLEVEXAlbum)p;
                        // Each album becomes a parent entry with no URL of its own and one child
                        // per photo; the parent's FileSize is the sum of its children.
                        var downloadModel = new DownloadModel()
                        {
                            Category = data.Key,
                            AlbumName = item.AName,
                            IsAlbum = true
                        };
                        files.Add(downloadModel);
                        foreach (SELLEVEXAlbum.Types.Photo photo in item.Photo)
                        {
                            var photoModel = new DownloadModel()
                            {
                                FileName = photo.PName,
                                DownloadUrl = photo.PDownloadUrl,
                                FileSize = photo.PSize,
                                Data = photo
                            };
                            downloadModel.Child.Add(photoModel);
                        }
                    });
                    break;
                case DataCategory.SMSUnsupportAttachment:
                    data.Value.ForEach(p =>
                    {
                        // A message may carry several attachments, and each one becomes its own
                        // entry.
                        var msg = (IMBSMSChat.Types.Message)p;
                        foreach (IMBSMSChat.Types.Message.Types.Attachment attachment in msg.Attachment)
                        {
                            var fileName = attachment.APartName;
                            var extension = fileName.GetExtension();
                            // When the part name lacks an extension, one is taken from the content
                            // type, checked in the order jpeg, bmp, gif, png; for example
                            // "image/jpeg" gives ".jpg". If none matches, the name is left
                            // unchanged.
                            if (extension.IsNullOrEmpty())
                            {
                                if (attachment.ACt.Contains("jpeg"))
                                    extension = ".jpg";
                                else if (attachment.ACt.Contains("bmp"))
                                    extension = ".bmp";
                                else if (attachment.ACt.Contains("gif"))
                                    extension = ".gif";
                                else if (attachment.ACt.Contains("png"))
                                    extension = ".png";
                                fileName += extension;
                            }
                            var file = new DownloadModel()
                            {
                                Category = data.Key,
                                FileName = fileName,
                                DownloadUrl = attachment.AUrl,
                                FileSize = attachment.ASize,
                                //Record时需要，为Attachment实例。不传入rec.Data = null，无法查看传输失败原因
                                Data = attachment
                            };
                            files.Add(file);
                        }
                    });
                    break;
                case DataCategory.ReceivedFiles:
                    break;
                case DataCategory.ApkFile:
                    break;
                case DataCategory.AppData:
                    break;
                case DataCategory.ExeFile:
                    break;
            }

            return files;
        }

        /// <summary>
        /// Downloads every entry from the device over HTTP into the category's export folder.
        /// Progress is byte-based through the downloader callback when the total size is positive;
        /// otherwise it is count-based and reported after each entry.
        /// </summary>
        private void ExportFile(List<DownloadModel> files)
        {
            if (files.Count == 0)
                return;
            // totalCount counts top-level entries, so an album counts once; totalSize includes all
            // album children through DownloadModel.FileSize.
            totalCount = files.Count;
            totalSize = files.Sum(p => p.FileSize);

            var downloader = new Downloader();
            if (totalSize > 0)
                downloader.DownloadingCallback += Downloader_DownloadingCallback;

            string destFolderPath = "";
            // Without a device IP address nothing is downloaded: every file, and every photo of
            // every album, is recorded as AdbPortNotOpen.
            string ipAddress = AndroidDeviceTool.Instance.GetDeviceIpAddressBySerialNumber(_deviceNumber);
            if (ipAddress.IsNullOrEmpty())
            {
                foreach (DownloadModel item in files)
                {
                    if (item.IsAlbum)
                    {
                        item.Child.ForEach(p =>
                            ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.AdbPortNotOpen, p.Data)
                            );
                    }
                    else
                    {
                        ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.AdbPortNotOpen, item.Data);
                    }
                }
            }
            else
            {
                foreach (DownloadModel item in files)
                {
                    CheckThread();
                    // Skip state is checked before each entry. A skipped album records ThreadSkip
                    // for each of its photos, and a skipped file records it for itself.
                    if (IsSkip)
                    {
                        if (item.IsAlbum)
                            item.Child.ForEach(p => ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.ThreadSkip, p.Data));
                        else
                            ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.ThreadSkip, item.Data);
                        continue;
                    }
                    OnExportCategoryEvent(item.Category);

                    // Entries of a category share one folder, and each album gets a subfolder
                    // named after it under that folder.
                    destFolderPath = GetExportPath(item.Category);
                    if (item.IsAlbum)
                    {
                        foreach (DownloadModel child in item.Child)
                        {
                            CheckThread();
                            if (IsSkip)
                            {
                                // A skip during an album stops the downloader and records the
                                // current photo as ThreadSkip; the loop then continues and checks
                                // again for each later photo.
                                downloader.Stop();
                                ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.ThreadSkip, child.Data);
                                continue;
                            }
                            OnExportItemNameEvent(child.FileName);
                            try
                            {
                                var albumFolder = destFolderPath.Combine(FileTool.GetAvailableFileName(item.AlbumName));
                                Directory.CreateDirectory(albumFolder);
                                var destFilePath = FileTool.GetAvailableFilePath(albumFolder.Combine(FileTool.GetAvailableFileName(child.FileName)));
                                // DownloadUrl is appended directly to the address, so it must
                                // begin with its own path separator.
                                downloader.Download("http://" + ipAddress + child.DownloadUrl, destFilePath);
                                // Entries of category None are downloaded but not counted as
                                // successes; for album photos, the parent's category decides.
                                if (item.Category != DataCategory.None)
                                    ResultDataManager.Instance.AddSuccessCount(1);
                            }
                            catch (Exception e)
                            {
                                Trace.TraceWarning(string.Format("export <{0}({1}: {2})> failed: {3}", item.Category, item.AlbumName, child.FileName, e.Message));
                                ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.TransferBreakdown, child.Data);
                            }
                            // Size is added whether the download succeeded or failed, so byte
                            // progress still moves past a failed file.
                            downloadedSize += child.FileSize;
                        }
                    }
                    else
                    {
                        OnExportItemNameEvent(item.FileName);
                        var destFilePath = FileTool.GetAvailableFilePath(destFolderPath.Combine(FileTool.GetAvailableFileName(item.FileName)));
                        // A preset SavePath replaces the computed destination entirely.
                        if (!string.IsNullOrEmpty(item.SavePath))
                        {
                            destFilePath = item.SavePath;
                        }
                        try
                        {
                            downloader.Download("http://" + ipAddress + item.DownloadUrl, destFilePath);
                            if (item.Category != DataCategory.None)
                                ResultDataManager.Instance.AddSuccessCount(1);
                        }
                        catch (Exception e)
                        {
                            Trace.TraceWarning(string.Format("export <{0}({1})> failed: {2}", item.Category, item.FileName, e.Message));
                            ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.TransferBreakdown, item.Data);
                        }
                        downloadedSize += item.FileSize;
                    }

                    // An album counts as one entry here, matching totalCount.
                    downloadedCount++;
                    // With no size information, progress advances per entry; both counters are
                    // doubles, so the division is fractional. Example: 3 of 4 entries with
                    // proportion 0.2 gives 3 / 4 * 100 * 0.8 = 60.
                    if (totalSize == 0)
                        OnExportProgressChangedEvent(downloadedCount / totalCount * 100 * (1 - otherDataProgressProportion));
                }
            }
        }


        /// <summary>
        /// Progress counters are doubles, so every ratio built from them divides without integer
        /// truncation.
        /// </summary>
        private double totalSize;
        private double downloadedSize;
        private double totalCount;
        private double downloadedCount;
        /// <summary>
        /// Share of the progress bar kept for ExportOther, set by OnStartExport to 0 or 0.2 before
        /// any export runs.
        /// </summary>
        private double otherDataProgressProportion;

        /// <summary>
        /// The finished percentage counts the bytes of completed entries plus the bytes reported
        /// for the current one. Example: total 100, done 40, current 10 and proportion 0.2 give 50
        /// / 100 * 100 * 0.8 = 40.
        /// </summary>
        private void Downloader_DownloadingCallback(object sender, DownloadingInfoEventArgs e)
        {
            //当前/总百分比*完成百分比
            var finishedPercentage = (downloadedSize + e.CurrentSize) / totalSize * 100 * (1 - otherDataProgressProportion);
            OnExportProgressChangedEvent(finishedPercentage);
        }

        /// <summary>
        /// Writes each converted category through a format exporter chosen by category and
        /// configured format, or through ExportByAdb for social attachments. Items are filtered
        /// with OfType to the model each exporter takes, so items of other types are dropped.
        /// </summary>
        public void ExportOther(Dictionary<DataCategory, List<object>> data)
        {
            if (data.Count == 0)
                return;
            totalOtherCategroyCount = data.Count;
            foreach (KeyValuePair<DataCategory, List<object>> item in data)
            {
                OnExportCategoryEvent(item.Key);
                CheckThread();
                // A skipped category records every item as ThreadSkip. A chat model records each
                // chat in its SocialData.ChatCollection instead of itself, and records nothing
                // when SocialData is null.
                if (IsSkip)
                {
                    item.Value.ForEach(p =>
                        {
                            EMessageModel msg = p as EMessageModel;
                            if (null != msg)
                                msg.SocialData?.ChatCollection.ForEach(q => ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.ThreadSkip, q));
                            else
                                ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.ThreadSkip, p);
                        }
                    );
                    continue;
                }
                exportService = null;
                switch (item.Key)
                {
                    case DataCategory.Calendar:
                        exportService = EFormatService.CreateExportService(MatchExportCategory(item.Key), MatchExportFormat(item.Key));
                        // A null exporter means this category writes nothing and adds no success
                        // count.
                        if (null != exportService)
                        {
                            // Exporter events feed the shared item name and the category-scaled
                            // progress computed in ExportService_ExportProgressEvent.
                            exportService.ExportNameEvent += ExportService_ExportNameEvent;
                            exportService.ExportProgressEvent += ExportService_ExportProgressEvent;
                            exportService.StartExport(item.Value.OfType<ECalendarModel>().ToList(), GetExportPath(item.Key));
                        }
                        break;
                    case DataCategory.Contact:
                    case DataCategory.ContactSIM:
                        exportService = EFormatService.CreateExportService(MatchExportCategory(item.Key), MatchExportFormat(item.Key));
                        if (null != exportService)
                        {
                            exportService.ExportNameEvent += ExportService_ExportNameEvent;
                            exportService.ExportProgressEvent += ExportService_ExportProgressEvent;
                            exportService.StartExport(item.Value.OfType<EContactModel>().ToList(), GetExportPath(item.Key));
                        }
                        break;
                    case DataCategory.Call:
                        exportService = EFormatService.CreateExportService(MatchExportCategory(item.Key), MatchExportFormat(item.Key));
                        if (null != exportService)
                        {
                            exportService.ExportNameEvent += ExportService_ExportNameEvent;
                            exportService.ExportProgressEvent += ExportService_ExportProgressEvent;
                            exportService.StartExport(item.Value.OfType<ECallLogModel>().ToList(), GetExportPath(item.Key));
                        }
                        break;
                    case DataCategory.SMS:
                        exportService = EFormatService.CreateExportService(MatchExportCategory(item.Key), MatchExportFormat(item.Key));
                        if (null != exportService)
                        {
                            exportService.ExportNameEvent += ExportService_ExportNameEvent;
                            exportService.ExportProgressEvent += ExportService_ExportProgressEvent;
                            exportService.StartExport(item.Value.OfType<EMessageModel>().ToList(), GetExportPath(item.Key));
                        }
                        break;
                    case DataCategory.WeChatChat:
                    case DataCategory.KakaoTalkChat:
                        exportService = EFormatService.CreateExportService(MatchExportCategory(item.Key), MatchExportFormat(item.Key));
                        if (null != exportService)
                        {
                            exportService.ExportNameEvent += ExportService_ExportNameEvent;
                            exportService.ExportProgressEvent += ExportService_ExportProgressEvent;
                            exportService.StartExport(item.Value.OfType<EMessageModel>().ToList(), GetExportPath(item.Key));
                        }
                        break;
                    case DataCategory.KakaoTalkAttachment:
                    case DataCategory.WeChatAttachment:
                        // Social attachments bypass the format exporters; exportService stays
                        // null, and ExportByAdb adds its own success counts.
                        ExportByAdb(item.Key, item.Value.OfType<DownloadModel>().ToList());
                        break;
                }
                // Counts finished categories for ExportService_ExportProgressEvent; skipped
                // categories leave through continue before this line.
                exportedOtherCategroyCount++;

                // exportService is cleared at the start of each category, so only a service
                // created for this category adds its SuccessCount.
                if (null != exportService)
                    ResultDataManager.Instance.AddSuccessCount(exportService.SuccessCount);
            }
        }

        private void ExportService_ExportNameEvent(string obj)
        {
            OnExportItemNameEvent(obj);
        }
        /// <summary>
        /// Maps an exporter's 0–100 progress into the other-data share that follows the file share.
        /// Example: proportion 0.2, 4 categories, 1 done and the exporter at 50 give 80 + (1 + 0.5)
        /// / 4 * 100 * 0.2 = 87.5.
        /// </summary>
        private void ExportService_ExportProgressEvent(double obj)
        {
            var progress = (1 - otherDataProgressProportion) * 100 + ((exportedOtherCategroyCount + obj / 100) / totalOtherCategroyCount) * 100 * otherDataProgressProportion;
            OnExportProgressChangedEvent(progress);
        }

        /// <summary>
        /// Category totals are doubles so the progress formula divides fractionally.
        /// </summary>
        private double totalOtherCategroyCount;
        private double exportedOtherCategroyCount;

        /// <summary>
        /// Pulls each file over ADB into the category folder and judges success only by whether the
        /// destination file exists afterwards; a missing file is recorded as AdbPortNotOpen. A skip
        /// returns at once, ending the whole list.
        /// </summary>
        private void ExportByAdb(DataCategory category, List<DownloadModel> data)
        {
            OnExportCategoryEvent(category);
            var destFolderPath = GetExportPath(category);
            double total = data.Count;
            double exported = 0;
            foreach (var item in data)
            {
                CheckThread();
                if (IsSkip)
                {
                    return;
                }
                OnExportItemNameEvent(item.FileName);
                var destFilePath = FileTool.GetAvailableFilePath(destFolderPath.Combine(FileTool.GetAvailableFileName(item.FileName)));
                AndroidDeviceTool.Instance.DownloadFileByADB(_deviceNumber, item.DownloadUrl, destFilePath, false);
                exported++;
                // Progress here is the share of this list alone, from 0 to 100, not scaled into
                // the other-data share. Example: 2 of 5 files gives 40.
                OnExportProgressChangedEvent((exported / total) * 100);
                if (destFilePath.IsExistsFile())
                    ResultDataManager.Instance.AddSuccessCount(1);
                else
                    ResultDataManager.Instance.Record(TransmissionType.ExportToPC, EnumTransferResult.AdbPortNotOpen, item.Data);
            }
        }

        /// <summary>
        /// Maps a data category to an exporter category; categories without a case get Contact.
        /// </summary>
        private ExportCategoryType MatchExportCategory(DataCategory category)
        {
            var type = ExportCategoryType.Contact;
            switch (category)
            {
                case DataCategory.SMS:
                case DataCategory.WeChatChat:
                case DataCategory.KakaoTalkChat:
                    type = ExportCategoryType.Chat;
                    break;
                case DataCategory.Calendar:
                    type = ExportCategoryType.Calendar;
                    break;
                case DataCategory.Contact:
                case DataCategory.ContactSIM:
                    type = ExportCategoryType.Contact;
                    break;
                case DataCategory.Call:
                    type = ExportCategoryType.CallLog;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Picks the config key for a category, using VCard2 when none matches, and lets ConfigTool
        /// return the format set for that key.
        /// </summary>
        private ExportFormatType MatchExportFormat(DataCategory category)
        {
            var key = CSecondNodeKey.VCard2;
            switch (category)
            {
                case DataCategory.WeChatChat:
                    key = CSecondNodeKey.WeChatFormat;
                    break;
                case DataCategory.KakaoTalkChat:
                    key = CSecondNodeKey.KakaoTalkFormat;
                    break;
                case DataCategory.SMS:
                    key = CSecondNodeKey.TXT;
                    break;
                case DataCategory.Calendar:
                    key = CSecondNodeKey.ICS;
                    break;
                case DataCategory.Contact:
                case DataCategory.ContactSIM:
                    key = CSecondNodeKey.VCard;
                    break;
                case DataCategory.Call:
                    key = CSecondNodeKey.HTML;
                    break;
            }
            return ConfigTool.Instance.GetExportFormat(key);
        }

        /// <summary>
        /// Forwards a skip to the active format exporter, if there is one, before the base
        /// handling.
        /// </summary>
        public override void OnCurretnThreadSkiped(ThreadHandle handle)
        {
            exportService?.SkipThread(handle);
            base.OnCurretnThreadSkiped(handle);
        }

        /// <summary>
        /// Pauses the active format exporter, if there is one, before the base handling.
        /// </summary>
        public override void OnThreadPaused()
        {
            exportService?.PauseThread();
            base.OnThreadPaused();
        }
        #endregion
    }
    /// <summary>
    /// One downloadable entry: either a single file, or an album parent whose Child list holds one
    /// entry per photo. Data keeps the source object that ResultDataManager.Record receives on a
    /// skip or failure.
    /// </summary>
    internal class DownloadModel : EFileModel
    {
        public object Data { get; set; }
        public bool IsAlbum { get; set; }
        public string AlbumName { get; set; }
        public DataCategory Category { get; set; }
        public List<DownloadModel> Child { get; set; }

        private long fileSize;
        /// <summary>
        /// Hides the base FileSize with new, so a read through an EFileModel reference gets the
        /// base value instead. For an album, each read recomputes the sum of the children and
        /// caches it in fileSize; for example, photos of 3 and 5 bytes give 8.
        /// </summary>
        public new long FileSize
        {
            get
            {
                if (IsAlbum)
                    fileSize = Child.Sum(p => p.FileSize);
                return fileSize;
            }
            set
            {
                fileSize = value;
            }
        }

        /// <summary>
        /// An album counts its photos; any other entry counts as one.
        /// </summary>
        public double Count { get { return IsAlbum ? Child.Count : 1; } }

        /// <summary>
        /// Child starts empty, so album code can add to it and FileSize can sum it without a null
        /// check.
        /// </summary>
        public DownloadModel()
        {
            Child = new List<DownloadModel>();
        }
    }
}
