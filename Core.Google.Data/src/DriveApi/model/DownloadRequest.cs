/*
 * Carries the inputs of one download: a task identifier, where to save, the source address and the
 * file size. It is the request type taken by IDownload.Download.
 */
namespace Core.Google.Data.DriveApi.model
{
    public class DownloadRequest
    {
        /// <summary>
        /// 任务Id
        /// </summary>
        private string taskId;

        /// <summary>
        /// 保存路径
        /// </summary>
        private string savePath;

        /// <summary>
        /// 下载地址
        /// </summary>
        private string downloadUrl;

        private long fileSize;

        /// <summary>
        /// All four properties read and write their backing fields directly with no checks, so
        /// null, empty or negative values pass through unchanged to whatever consumes the request.
        /// </summary>
        public string TaskId
        {
            get
            {
                return taskId;
            }

            set
            {
                taskId = value;
            }
        }

        public string SavePath
        {
            get
            {
                return savePath;
            }

            set
            {
                savePath = value;
            }
        }

        public string DownloadUrl
        {
            get
            {
                return downloadUrl;
            }

            set
            {
                downloadUrl = value;
            }
        }

        public long FileSize
        {
            get
            {
                return fileSize;
            }

            set
            {
                fileSize = value;
            }
        }
    }
}
