using System.Threading;

namespace Core.BasicHttpLib
{
    /// <summary>
    /// A file to upload in chunks of ChunkSize bytes.
    /// </summary>
    public class UploadEntity
    {
        public string Url { get; set; }
        public string Method { get; set; }
        public string SourcePath { get; set; }
        public string SourceName { get; set; }
        public long FileSize { get; set; }
        public long Totalsize { get; set; }
        public int ChunkSize { get; set; }
        public string TaskId { get; set; }
        public CancellationToken CancelToken { get; set; }
    }
}
