using System;

namespace Utilities.AppTool
{
    public enum TransmissionType
    {
        /// <summary>
        /// 文件准备
        /// </summary>
        Prepare,

        /// <summary>
        /// 同步文件
        /// </summary>
        Sync,

        /// <summary>
        /// 导出文件
        /// </summary>
        Export,

        /// <summary>
        /// 设备传输
        /// </summary>
        ToDevice,

        /// <summary>
        /// 删除文件
        /// </summary>
        Delete,

        /// <summary>
        /// 转换文件
        /// </summary>
        Convert,

        InsertDB,
        Transmission, Download, UploadFileByPathUrl, NoMessage, ExportToPC, Backup,
    }

    /// <summary>
    /// 传输结果
    /// </summary>
    public enum EnumTransferResult
    {
        /// <summary>
        /// 传输成功
        /// </summary>
        Success,

        /// <summary>
        /// 传输失败
        /// </summary>
        Failed,

        /// <summary>
        /// 传输跳过
        /// </summary>
        Skip,

        /// <summary>
        /// 重复数据
        /// </summary>
        Repetitive,

        /// <summary>
        /// 存储空间不足
        /// </summary>
        OutOfDeviceDisk,

        /// <summary>
        /// 文件路径不存在
        /// </summary>
        NotExists,

        PurchaseItem,

        Exception,

        FileLenghtZero,
        FormatNotSupported,
        ExportFailed,
        DownloadFailed,
        FailQuery, DownLoadFail, ErrorNoFile, Cancel, ExceptionFail, transfer_failure, FileNotExistResult, FileCopyFailResult, InternetFail, DOWNLOAD_FAIL, AdbPortNotOpen, ThreadSkip, TransferBreakdown, UNAUTHORIZED,
    }
}
