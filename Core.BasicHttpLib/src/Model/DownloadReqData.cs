/*
 * Options for calriVioHttpFile.Download: the save path, whether to resume from an existing partial
 * file, the expected total size, and an id copied into each progress report.
 */
namespace Core.BasicHttpLib.Model
{
    public class DownloadReqData
    {
        private bool continueLoad;
        public bool ContinueLoad
        {
            get {   return continueLoad; }
            set { continueLoad = value; }
        }

        private string savePath;
        public string SavePath
        {
            get { return savePath; }
            set { savePath = value; }
        }

        /// <summary>
        /// Used as the end of the Range header when resuming and as ProgressData.TotalSize.
        /// </summary>
        private long fileSize;
        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        private string taskId;
        public string TaskId
        {
            get { return taskId; }
            set { taskId = value; }
        }
    }
}
