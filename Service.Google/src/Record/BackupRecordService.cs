using System;
using System.Collections.Generic;
using Model = Project.BackupRecord.Model;
using IGoogleModel = Service.Google.Model;
using System.Linq;
using Project.BackupRecord.Model;
using Project.BackupRecord;
using Utilities.Extensions;
using Project.DB.DataAccessBase.Database;
using System.IO;
using Utilities.FileOperation;
using Utilities.AppTool;
using System.Text.RegularExpressions;
using Utilities.Plist;
using System.Security.Cryptography;
using System.Diagnostics;

namespace Service.Google.Record
{
    /// <summary>
    /// Process-wide access to the local backup record database; the lazy singleton has no locking,
    /// so first access from two threads can build two instances.
    /// </summary>
    public class BackupRecordService
    {
        private BackupInfoRecordDb backupInfo;
        #region 单例模式
        private BackupRecordService() { Init(); }
        private static BackupRecordService _instance = null;
        public static BackupRecordService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BackupRecordService();
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// The database file lives under the app data Backup folder; both tables are created when
        /// the file is missing, and later checks add the Google table and any missing columns to
        /// older files.
        /// </summary>
        private void Init()
        {
            var dirPath = ApplicationTool.GetAPPDATAPath();
            dirPath = Path.Combine(dirPath, "Backup");
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            var filePath = Path.Combine(dirPath, "BackupInfoRecord");
            backupInfo = new Project.BackupRecord.Model.BackupInfoRecordDb(filePath);
            if (!File.Exists(filePath))
            {
                WriteNewRecordTable();
            }
            CheckGoogleInfoTable();
            CheckColumns();
        }


        private void CheckColumns()
        {
            backupInfo.CheckColumns(typeof(BackupInfo));
            backupInfo.CheckColumns(typeof(GoogleBackupInfo));
        }

        private void CheckGoogleInfoTable()
        {
            if (!backupInfo.CheckTable(typeof(GoogleBackupInfo)))
            {
                backupInfo.CreateTable(false, 0, typeof(GoogleBackupInfo));
            }
        }

        /// <summary>
        /// 新建表
        /// </summary>
        private void WriteNewRecordTable()
        {
            backupInfo.CreateTable(false, 0, typeof(BackupInfo), typeof(GoogleBackupInfo));
        }

        public List<BackupInfoModel> GetBackupRecords()
        {
            // With no database file an empty list is returned rather than an exception.
            if (!((DbContext)backupInfo).DbPath.IsExistsFile()) return new List<BackupInfoModel>();
            List<BackupInfoModel> records = new List<BackupInfoModel>();
            try
            {

                var datas = backupInfo.GetBackupInfo();
                foreach (var item in datas)
                {
                    BackupInfoModel info = new BackupInfoModel()
                    {
                        ID = item.ID,
                        Version = Version.TryParse(item.VERSION, out var version) ? version : null,
                        DeviceName = item.SOURCEDEVICEDISPLAYNAME,
                        LocalPath = item.SAVEPATH,
                        SerialNumber = item.SERIALNUMBER,
                        TotalSize = item.TOTALSIZE ?? 0,
                        DeviceModel = item.DEVICEMODEL,
                        AppCount = item.APPCOUNT ?? 0,
                        BackupSourceType = ((int)(item.BACKUPTYPE ?? 0)).ToEnum<DeviceTypeEnum>(),
                        AppDataType = ((int)(item.APPDATATYPE ?? 0)).ToEnum<AppDataType>(),
                        CreateDate = item.CREATEDDATE ?? 0,
                        CreateDatetimeStr = item.CREATEDDATEFORMAT,
                    };
                    records.Add(info);
                }
            }
            catch (Exception ex)
            {
                // A database that cannot be read is deleted and made again empty, and whatever was
                // read before the failure is still returned.
                FileTool.DeleteFile(((DbContext)backupInfo).DbPath);
                WriteNewRecordTable();
                Trace.TraceError("Get Backup Record Error" + ex.Message);
            }
            return records;
        }

        public List<GoogleBackupInfo> GetGoogleBackups()
        {
            return backupInfo.GetGoogleBackupInfo();
        }

        public int InsertGoogleBackupInfo(GoogleBackupInfo googleInfo)
        {
            return backupInfo.InsertGoogleBackupInfo(googleInfo);
        }

        public void InsertBackupRecord(BackupInfoModel recordModel)
        {
            backupInfo.InsertBackupInfo(new BackupInfo()
            {
                VERSION = recordModel.Version?.ToString(),
                SOURCEDEVICEDISPLAYNAME = recordModel.DeviceName,
                BACKUPTYPE = (int)recordModel.BackupSourceType,
                APPDATATYPE = (int)recordModel.AppDataType,
                SAVEPATH = recordModel.LocalPath,
                APPCOUNT = recordModel.AppCount,
                DEVICEMODEL = recordModel.DeviceModel,
                SERIALNUMBER = recordModel.SerialNumber,
                TOTALSIZE = recordModel.TotalSize,
                CREATEDDATE = recordModel.CreateDate,
                CREATEDDATEFORMAT = recordModel.CreateDatetimeStr
            });
        }

        public int DeleteBackupRecord(int backupId)
        {
            return backupInfo.RemoveBackupInfo(backupId);
        }

        public byte[] GetEncryptKey(int backupId)
        {
            return backupInfo.GetEncryptKey(backupId);
        }

        /// <summary>
        /// Reads the account id and pairing record from the backup at path; both missing gives two
        /// empty strings.
        /// </summary>
        public (string appleID, string cloudKey) GetAppStoreAppleID(string path)
        {
            (string appleId, byte[] pairingRecordBytes) = new BackupAccountDb(path).GetBackupInfo();
            if (appleId == null && pairingRecordBytes == null)
                return (string.Empty, string.Empty);
            if (pairingRecordBytes != null)
            {
                var pairingRecordDictionary = PListReadWrite.readPlist(pairingRecordBytes) as Dictionary<string, object>;
                if (pairingRecordDictionary.ContainsKey("$objects"))
                {
                    var objectStruct = pairingRecordDictionary["$objects"] as List<object>;
                    if (objectStruct != null && objectStruct.Any())
                    {
                        // The first six-digit run followed by '-' in any plist object is taken as
                        // the store code; e.g. "143465-19,29" yields "143465".
                        var regex = new Regex("([0-9]{6})-");
                        foreach (var item in objectStruct)
                        {
                            if (item != null)
                            {
                                var match = regex.Match((item).ToString());
                                if (match.Success)
                                {
                                    return (appleId, match.Groups[1].ToString());
                                }
                            }
                        }
                    }
                }
            }
            // Used when no object matches, including when there is no pairing record at all.
            return (appleId, "143441");
        }

        public void UpdateGoogleBackup(int iD, byte[] keybytes)
        {
            backupInfo.UpdateGoogleInfo(iD, keybytes);
        }

        public void UpdateGoogleBackup(int iD, int call, int chats)
        {
            backupInfo.UpdateGoogleInfo(iD, call, chats);
        }

        public void DeleteGoogleBackupRecord(int iD)
        {
            backupInfo.RemoveGoogleBackupInfo(iD);
        }
    }
}
