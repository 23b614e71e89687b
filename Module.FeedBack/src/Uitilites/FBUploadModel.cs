using Core.BasicHttpLib;
using System;
using System.IO;
using System.Threading;

namespace Module.FeedBack.Uitilites
{
    /// <summary>
    /// One feedback upload: the file sent with the ticket (none when the path is empty) and the token that
    /// cancels it between blocks.
    /// </summary>
    public class FBUploadModel : UploadEntity
    {
        public FBUploadModel(string filePath, CancellationTokenSource cancellationTokenSource)
        {
            SourcePath = filePath;
            CancelToken = cancellationTokenSource.Token;
            TaskId = Guid.NewGuid().ToString("N");
            ChunkSize = 1024 * 1024;
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                SourceName = Path.GetFileName(filePath);
                FileSize = new FileInfo(filePath).Length;
            }
        }
    }
}
