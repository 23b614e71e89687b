/*
 * Defines BackupInfoModel, an in-memory description of a backup, with its device and content-type
 * enums, and BackupInfo, the row that BackupInfoRecordDb stores. The row uses simpler types than
 * the model: the version is a string, and the enum-like fields are nullable ints. Every column
 * except the key is nullable, so a row can be inserted with only some fields filled.
 */
using SqlSugar;
using System;

namespace Project.BackupRecord.Model
{
    /// <summary>
    /// Values run from 0 (unknown) to 6 (Android), so a model that is never assigned reports
    /// unknown.
    /// </summary>
    public enum DeviceTypeEnum
    {
        unknown,
        iPhone,
        iPhonex,
        iPodTouch,
        iPod,
        iPad,
        Android
    }


    public class BackupInfoModel
    {
        public int ID { get; set; }
        /// <summary>
        /// System.Version here, whereas the stored row keeps VERSION as plain text.
        /// </summary>
        public Version Version { get; set; }
        public string SerialNumber { get; set; }
        public long CreateDate { get; set; }
        public string CreateDatetimeStr { get; set; }
        public string LocalPath { get; set; }
        public string TmpLocalPath { get; set; }
        public DeviceTypeEnum BackupSourceType { get; set; }
        public int AppCount { get; set; }
        public long TotalSize { get; set; }
        public string BackupFileSizeToString { get; set; }
        public string DeviceName { get; set; }
        public string DeviceModel { get; set; }
        public AppDataType AppDataType { get; set; }
    }

    /// <summary>
    /// 备份数据类型
    /// </summary>
    public enum AppDataType
    {
        /// <summary>
        /// None and App both equal 0, so they compare equal and cannot be told apart once stored as
        /// an int.
        /// </summary>
        None = 0,
        /// <summary>
        /// 只备份应用程序
        /// </summary>
        App = 0,

        /// <summary>
        /// app + data
        /// </summary>
        AppData = 1,

        /// <summary>
        /// app + data + other
        /// </summary>
        All = 2
    }


    public class BackupInfo
    {
        /// <summary>
        /// Primary key; InsertBackupInfo leaves it out and reads the identity value the database
        /// assigns.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true)]
        public int ID { get; set; }
        [SugarColumn(IsNullable = true)]
        public string VERSION { get; set; }
        [SugarColumn(IsNullable = true)]
        public string SERIALNUMBER { get; set; }
        /// <summary>
        /// Nullable long, unlike the model's non-nullable CreateDate, so rows without a date are
        /// allowed.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public long? CREATEDDATE { get; set; }
        [SugarColumn(IsNullable = true)]
        public string CREATEDDATEFORMAT { get; set; }
        [SugarColumn(IsNullable = true)]
        public string SAVEPATH { get; set; }
        [SugarColumn(IsNullable = true)]
        public int? BACKUPTYPE { get; set; }
        [SugarColumn(IsNullable = true)]
        public long? TOTALSIZE { get; set; }
        [SugarColumn(IsNullable = true)]
        public string SOURCEDEVICEDISPLAYNAME { get; set; }
        [SugarColumn(IsNullable = true)]
        public int? APPCOUNT { get; set; }

        [SugarColumn(IsNullable = true)]
        public string DEVICEMODEL { get; set; }

        [SugarColumn(IsNullable = true)]
        public int? APPDATATYPE { get; set; }
    }
}
