namespace Core.Google.Data.DriveApi.model
{
    /// <summary>
    /// One listed photo or Drive file.
    /// </summary>
    public class ItemMetaData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MimeType { get; set; }
        public string CreateTime { get; set; }
        public string DownloadUrl { get; set; }
        public string ThumbnailUrl { get; set; }
        public long Size { get; set; }
    }

    public class AlbumData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public class UploadRequest
    {
        public string TaskId { get; set; }
        public string FileName { get; set; }
        public string Path { get; set; }
        public long FileSize { get; set; }
    }
}
