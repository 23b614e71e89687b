/*
 * Carries one exported file's name, download address, phone path and save path.
 */
namespace Service.Export.Model
{
    public class EFileModel : EModelBase
    {
        public string FileName { get; set; }
        public string DownloadUrl { get; set; }
        public string PhonePath { get; set; }
        public string SavePath { get; set; }
    }
}
