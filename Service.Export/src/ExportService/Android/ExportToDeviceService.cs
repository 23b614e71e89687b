/*
 * Exports collected phone data to an Android device over HTTP. OnStartExport sorts each category
 * of _exportData: file-like categories become UploadFileModel entries through CreateExportFiles,
 * and messages, calendars, contacts and call logs go through a converter into a dictionary of
 * records. UploadFiles first sends each file to a path on the device's shared storage and records
 * success, failure or skip per item with ResultDataManager. UploadInfo then serialises each record
 * category into a protobuf file in the application cache and uploads that file. Progress is raised
 * through ExportBase events: as a share of files sent, then as completed categories plus the
 * fraction of the current upload.
 */
using Core.AndroidSupport.Communicate.Restore;
using Google.Protobuf;
using Project.Enums.Data;
using Service.Android.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.AppTool;
using Utilities.Extensions;
using Utilities.FileOperation;

namespace Service.Export.ExportService.Android
{
    /// <summary>
    /// Built from a device serial number and the data to export; the base class's StartExport runs
    /// OnStartExport and then raises the finished event.
    /// </summary>
    public class ExportToDeviceService:ExportBase
    {
        /// <summary>
        /// The serial number is used to look up the device IP address in both upload methods, and
        /// the runtime type of each item in data must match the casts in CreateExportFiles for its
        /// category.
        /// </summary>
        public ExportToDeviceService(string deviceNumber, Dictionary<DataCategory, List<object>> data)
        {
            _deviceNumber = deviceNumber;
            _exportData = data;
        }

        /// <summary>
        /// Set in OnStartExport to 0.2 when there are record categories to send, and to 0 when
        /// there are none.
        /// </summary>
        private double otherDataProgressProportion = 0;

        /// <summary>
        /// Categories that no case names are dropped without being exported or recorded. Each
        /// record category is converted once, and its dictionary key is unique because it comes
        /// from the unique keys of _exportData.
        /// </summary>
        protected override void OnStartExport()
        {
            #region 分离图片视频音频文档等文件和其他文件
            
            //收集普通信息
            Dictionary<DataCategory, object> otherData = new Dictionary<DataCategory, object>();
            //收集文件信息
            List<UploadFileModel> files = new List<UploadFileModel>();
            Dictionary<DataCategory, List<object>> pairs = _exportData;
            foreach (var item in pairs)
            {
                DataCategory category = item.Key;

                switch (category)
                {
                    case DataCategory.Audio:
                    case DataCategory.Video:
                    case DataCategory.Photo:
                    case DataCategory.Document:
                    case DataCategory.Books:
                    case DataCategory.Zip:
                    case DataCategory.Photo_System:
                    case DataCategory.APK:
                        // Albums produce one entry each, with their photos as children, so this
                        // list can be shorter than the number of files.
                        files.AddRange(CreateExportFiles(item));
                        break;
                    case DataCategory.Message:
                        {
                            DataConvert.ConvertBase convertBase = new DataConvert.ConvertChat();
                            otherData.Add(item.Key, convertBase.ConvertToExportToDeviceModel(item.Value));
                        }
                        break;
                    case DataCategory.Calendar:
                        {
                            DataConvert.ConvertBase convertBase = new DataConvert.ConvertCalendar();
                            otherData.Add(item.Key, convertBase.ConvertToExportToDeviceModel(item.Value));
                        }
                        break;
                    case DataCategory.Contact:
                    // ContactAccounts is converted with the contact converter and stored under its
                    // own key, and UploadInfo sends it the same way as contacts.
                    case DataCategory.ContactAccounts:
                        {
                            DataConvert.ConvertBase convertBase = new DataConvert.ConvertContact();
                            otherData.Add(item.Key, convertBase.ConvertToExportToDeviceModel(item.Value));
                        }
                        break;
                    case DataCategory.CallLog:
                        {
                            DataConvert.ConvertBase convertBase = new DataConvert.ConvertCallLog();
                            otherData.Add(item.Key, convertBase.ConvertToExportToDeviceModel(item.Value));
                        }
                        break;
                }
            }

            #endregion

            // For example, exporting only photos leaves otherData empty, which gives 0; adding
            // contacts gives 0.2.
            otherDataProgressProportion = otherData.Count == 0 ? 0 : 0.2;

            // Both uploads run synchronously on this thread, with files before records, so
            // ExportFinishedEvent in the base class fires only after both return.
            UploadFiles(files);
            UploadInfo(otherData);

        }

        #region 上传信息
        /// <summary>
        /// These fields count record categories, not records; they are shared between UploadInfo
        /// and Restore_UploadProgressEvent, which turns them into an overall percentage.
        /// </summary>
        private double total = 0;
        private double uploaded=0;

        private void UploadInfo(Dictionary<DataCategory, object> info)
        {
            // This client is separate from the one in UploadFiles, and it is created even when no
            // record category is present.
            HttpRestore hr = new HttpRestore(AndroidDeviceTool.Instance.GetDeviceIpAddressBySerialNumber(_deviceNumber),true);

            // The handler is attached for the whole loop, so progress from every category upload
            // passes through it.
            hr.UploadProgressEvent += Restore_UploadProgressEvent;

            string path = ApplicationTool.GetApplicationCachePath();
            // Each temp name starts with a backslash, so path + tempFileName gives a file inside
            // the cache folder, while hr.UploadInfo receives the folder and the bare name
            // separately.
            string tempFileName = "";
            string fileName = "";
            int recordCount = 0;
            total = info.Count;
            foreach (var item in info)
            {
                // A new protobuf message is made for each category, so each saved file holds only
                // that category's records.
                SELLEVEXDevice selleVexDevice = new SELLEVEXDevice();
                // The cast requires the converted value to be a List<object>; OfType in each case
                // then keeps only elements of the expected type.
                List<object> list = (List<object>)item.Value;

                switch (item.Key)
                {
                    case DataCategory.Message:
                        tempFileName = @"\Messages.list";
                        fileName = path + tempFileName;
                        List<IMBSMSChat> converMessage = list.OfType<IMBSMSChat>().ToList();
                        // Counts messages rather than chats. For example, two chats with 3 and 5
                        // messages give a recordCount of 8.
                        recordCount = converMessage.Sum(p => p.SmsMessage.Count);
                        converMessage.ForEach(p => { selleVexDevice.SmsChat.Add(p); });
                        break;
                    case DataCategory.Calendar:
                        tempFileName = @"\Calendar.list";
                        fileName = path + tempFileName;
                        List<SELLEVEXCalendarAccount> convertCalendar = list.OfType<SELLEVEXCalendarAccount>().ToList();
                        recordCount = convertCalendar.Sum(p => p.Event.Count);
                        convertCalendar.ForEach(p => { selleVexDevice.Account.Add(p); });
                        break;
                    case DataCategory.Contact:
                    case DataCategory.ContactAccounts:
                        tempFileName = @"\Contacts.list";
                        fileName = path + tempFileName;
                        List<SELLEVEXContact> convertContact = list.OfType<SELLEVEXContact>().ToList();
                        // Unlike the other record types, contacts are counted one per entry, with
                        // no nested collection.
                        recordCount = convertContact.Count;
                        convertContact.ForEach(p => { selleVexDevice.Contact.Add(p); });
                        break;
                    case DataCategory.CallLog:
                        tempFileName = @"\CallLogs.list";
                        fileName = path + tempFileName;
                        List<SELLEVEXCallContact> convertCallLog = list.OfType<SELLEVEXCallContact>().ToList();
                        recordCount = convertCallLog.Sum(p => p.History.Count);
                        convertCallLog.ForEach(p => { selleVexDevice.CallContact.Add(p); });
                        break;
                    
                }

                // Any leftover file with the same name is deleted first, so the saved bytes hold
                // only this category.
                FileTool.DeleteFile(fileName);

                FileTool.SaveFile(fileName, selleVexDevice.ToByteArray());
                // ContactAccounts is sent under the Contact category. The success count grows only
                // when the upload returns true, and no failure is recorded for individual records.
                if (hr.UploadInfo("", item.Key == DataCategory.ContactAccounts ? DataCategory.Contact : item.Key, path, tempFileName))
                {
                    ResultDataManager.Instance.AddSuccessCount(recordCount);
                }

                // The temp file is deleted whether the upload succeeded or not.
                FileTool.DeleteFile(fileName);

                // Incremented after each category finishes, which moves the base value used by the
                // progress handler forward by one.
                uploaded++;
            }
        }

        private void Restore_UploadProgressEvent(string arg1, double arg2)
        {
            // The second argument is treated as a percent of the current upload. For example, with
            // total 4, uploaded 1 and arg2 50, the result is (1 + 0.5) / 4 * 100 = 37.5.
            double progress = ((uploaded + (arg2 / 100)) / total)*100;
            OnExportProgressChangedEvent(progress);
        }
        #endregion

        /// <summary>
        /// 把图片、视频、音频、文档、应用、书籍和压缩包转换为上传文件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<UploadFileModel> CreateExportFiles(KeyValuePair<DataCategory, List<object>> data)
        {
            // Categories that no case names return an empty list. A cast throws
            // InvalidCastException if an item is not the type its category expects.
            List<UploadFileModel> list = new List<UploadFileModel>();
            switch (data.Key)
            {
                case DataCategory.Audio:
                case DataCategory.Video:
                    data.Value.ForEach(p =>
                    {
                        // Audio and video items must be SELLEVEXMedia; their device path, size and
                        // download URL are copied, and the original item is kept in Data for
                        // result records.
                        SELLEVEXMedia media = (SELLEVEXMedia)p;
                        UploadFileModel downloadModel = new UploadFileModel()
                        {
                            Category = data.Key,
                            FileName = media.MName,
                            DownloadUrl = media.MDownloadUrl,
                            PhonePath = media.MUrl,
                            FileSize = media.MSize,
                            Data = p,
                            UploadSavePath = GetSavePath(media.MName, data.Key)
                        };
                        list.Add(downloadModel);
                    });
                    break;
                case DataCategory.Document:
                case DataCategory.APK:
                case DataCategory.Books:
                case DataCategory.Zip:
                    data.Value.ForEach(p =>
                    {
                        // Documents, APKs, books and archives share the SELLEVEXDocument shape, so
                        // one mapping serves all four.
                        SELLEVEXDocument media = (SELLEVEXDocument)p;
                        UploadFileModel downloadModel = new UploadFileModel()
                        {
                            Category = data.Key,
                            FileName = media.DName,
                            DownloadUrl = media.DDownloadUrl,
                            PhonePath = media.DFilePath,
                            FileSize = media.DFileSize,
                            Data = p,
                            UploadSavePath = GetSavePath(media.DName, data.Key)
                        };
                        list.Add(downloadModel);
                    });
                    break;
                case DataCategory.Photo:
                case DataCategory.Photo_System:
                    data.Value.ForEach(p =>
                    {
                        // An album becomes a container with IsAlbum set and no file fields;
                        // UploadFiles counts, sends and records its children rather than the album
                        // itself.
                        SELLEVEXAlbum media = (SELLEVEXAlbum)p;
                        UploadFileModel albumModel = new UploadFileModel()
                        {
                            Category = data.Key,
                            AlbumName = media.AName,
                            IsAlbum = true,
                        };

                        // The model is added before its children are filled in, but the list holds
                        // the same reference, so the children are still visible later.
                        list.Add(albumModel);

                        foreach (var item in media.Photo)
                        {
                            albumModel.Child.Add(new UploadFileModel()
                            {
                                FileName = item.PName,
                                DownloadUrl = item.PDownloadUrl,
                                PhonePath = item.PUrl,
                                FileSize = item.PSize,
                                Data = item,
                                UploadSavePath = GetSavePath(item.PName, data.Key)
                            });
                        }
                    });
                    break;
            }


            return list;
        }

        /// <summary>
        /// Builds the device-side target as "/storage/emulated/0/" plus a fixed folder, the
        /// category name and the file name. For example, ("song.mp3", Audio) ends in
        /// "/Audio/song.mp3", and Photo_System shares the Photo folder.
        /// </summary>
        private string GetSavePath(string fileName, DataCategory category)
        {
            string folder = "DroidKit";

            string categoryName;
            if(category== DataCategory.Photo_System)
            {
                categoryName = "Photo";
            }
            else
            {
                categoryName = category.ToString();
            }

            // Only one leading dot is removed, so ".nomedia" becomes "nomedia" and "..x" becomes
            // ".x". A null or empty name leaves the path ending in a slash.
            if (!string.IsNullOrEmpty(fileName)
                && fileName.StartsWith("."))
            {
                fileName = fileName.Substring(1);
            }

            folder ="/storage/emulated/0/" + folder + "/" + categoryName + "/" + fileName;
            return folder;
        }

        private void UploadFiles(List<UploadFileModel> files)
        {
            // With no files, no progress or category events are raised, and the field totals keep
            // their earlier values.
            if (files.Count == 0)
            {
                return;
            }

            // Album children are counted one by one. For example, one album of 3 photos plus 2
            // documents gives a totalCount of 5.
            totalCount = 0;
            totalSize = 0;
            foreach (var item in files)
            {
                totalCount += item.IsAlbum ? item.Child.Count : 1;
                if (item.IsAlbum)
                {
                    item.Child.ForEach(p => totalSize += p.FileSize);
                }
                else
                {
                    totalSize += item.FileSize;
                }
            }

            string ip = AndroidDeviceTool.Instance.GetDeviceIpAddressBySerialNumber(_deviceNumber);
            // When the IP address cannot be found, nothing is sent, and every file (every child,
            // for albums) is recorded as Failed.
            if (ip.IsNullOrEmpty())
            {
                foreach (var item in files)
                {
                    if (item.IsAlbum)
                    {
                        item.Child.ForEach(p =>
                        {
                            ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Failed, p.Data);
                        });
                    }
                    else
                    {
                        ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Failed, item.Data);
                    }
                }

                return;
            }

            HttpRestore hr = new HttpRestore(ip,true);
            foreach (var item in files)
            {
                CheckThread();
                // While IsSkip is true, each remaining entry, or each child of an album, is
                // recorded as Skip instead of being uploaded.
                if (IsSkip)
                {
                    if (item.IsAlbum)
                    {
                        item.Child.ForEach(p =>
                        {
                            ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Skip, p.Data);
                        });
                    }
                    else
                    {
                        ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Skip, item.Data);
                    }

                    continue;
                }

                // Raised once per entry, so an album reports its category once for all of its
                // photos.
                OnExportCategoryEvent(item.Category);
                if (item.IsAlbum)
                {
                    foreach (var child in item.Child)
                    {
                        OnExportItemNameEvent(child.FileName);

                        // Copies from the phone path stored on the model to the target built by
                        // GetSavePath; a false result is recorded as Failed, and the loop moves
                        // on.
                        if (hr.UploadFile(child.PhonePath, ((UploadFileModel)child).UploadSavePath))
                        {
                            ResultDataManager.Instance.AddSuccessCount(1);
                            ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Success, child.Data);
                        }
                        else
                        {
                            ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Failed, child.Data);
                        }

                        exportedCount++;
                        exportedSize += child.FileSize;
                        // The counts are doubles, so the division keeps fractions. For example, 2
                        // of 5 files done gives 40.
                        OnExportProgressChangedEvent((exportedCount/ totalCount) * 100);
                    }

                    continue;
                }

                OnExportItemNameEvent(item.FileName);
                if (hr.UploadFile(item.PhonePath, item.UploadSavePath))
                {
                    ResultDataManager.Instance.AddSuccessCount(1);
                    ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Success, item.Data);
                }
                else
                {
                    ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Failed, item.Data);
                }

                exportedCount++;
                exportedSize += item.FileSize;
                OnExportProgressChangedEvent((exportedCount / totalCount) * 100);
            }
        }

        /// <summary>
        /// These totals are summed from FileSize alongside the counts, but progress is computed
        /// from the counts only.
        /// </summary>
        private double totalSize = 0;
        private double exportedSize = 0;

        private double totalCount = 0;
        private double exportedCount = 0;
    }

    /// <summary>
    /// Extends DownloadModel with the destination path on the device that GetSavePath produced.
    /// </summary>
    class UploadFileModel : DownloadModel
    {
        public string UploadSavePath { get; set; }
    }
}
