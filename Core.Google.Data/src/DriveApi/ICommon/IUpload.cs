using System;
using System.Threading.Tasks;
using Core.BasicHttpLib.Model;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;

namespace Core.Google.Data.DriveApi.ICommon
{
    /// <summary>
    /// Upload contract; both calls report progress through onProgress and resolve to the metadata
    /// of the stored item.
    /// </summary>
    public interface IUpload
    {
        /// <summary>
        /// 单文件上传
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="uploadRequest"></param>
        /// <param name="onProgress"></param>
        /// <returns></returns>
        Task<ItemMetaData> SingleUpload(CloudUserAuth auth, UploadRequest uploadRequest,
            Action<ProgressData> onProgress);

        /// <summary>
        /// 多文件上传
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="uploadRequest"></param>
        /// <param name="onProgress"></param>
        /// <returns></returns>
        Task<ItemMetaData> MulUpload(CloudUserAuth auth, UploadRequest uploadRequest,
            Action<ProgressData> onProgress);
    }
 
}
