/*
 * Declares an asynchronous download that reports progress through a callback and ends with a
 * success flag.
 */
using System;
using System.Threading.Tasks;
using Core.BasicHttpLib.Model;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;

namespace Core.Google.Data.DriveApi.ICommon
{
    public interface IDownload
    {
        Task<Boolean> Download(CloudUserAuth auth, DownloadRequest downloadRequest, Action<ProgressData> onProgress);
    }

}
