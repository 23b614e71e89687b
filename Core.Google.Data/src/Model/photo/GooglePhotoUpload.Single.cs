using Core.BasicHttpLib.Model;
using Core.Google.Data.DriveApi.model;
using System;
using System.Threading.Tasks;

namespace Core.Google.Data.Model.photo
{
    public partial class GooglePhotoUpload
    {
        /// <summary>
        /// A single file goes through the same resumable session as a multi-part one.
        /// </summary>
        public Task<ItemMetaData> SingleUpload(CloudUserAuth auth, UploadRequest uploadRequest, Action<ProgressData> onProgress)
        {
            return MulUpload(auth, uploadRequest, onProgress);
        }
    }
}
