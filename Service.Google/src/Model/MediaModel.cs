using Project.Enums.Data;

namespace Service.Google.Model
{
    /// <summary>
    /// Describes one media file to download and where it is stored locally.
    /// </summary>
    public class MediaModel
    {
        public string FileName { get; set; }
        public string DownloadUrl { get; set; }
        public long FileSize { get; set; }
        public string Localpath { get; set; }
        public DataCategory FileType { get; set; }
    }
}
