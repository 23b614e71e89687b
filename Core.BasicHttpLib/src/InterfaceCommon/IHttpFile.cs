/*
 * File transfer contract that reports progress through a ProgressData callback, with Download also
 * taking a DownloadReqData for the target file and resume settings.
 */
using Core.BasicHttpLib.Model;
using System;
using System.Threading.Tasks;

namespace Core.BasicHttpLib.InterfaceCommon
{
    public interface IHttpFile
    {
        Task<HttpRespData> UploadFile(HttpReqData httpReqData, Action<ProgressData> onProgress);

        Task<HttpRespData> Download(DownloadReqData downloadReqData, HttpReqData httpReqData, Action<ProgressData> onProgress);
    }
}
