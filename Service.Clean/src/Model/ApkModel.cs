/*
 * Holds one APK file's details, copied by ScanApkFiles from the device's parsed reply.
 */
namespace Service.Clean.Model
{
    public class ApkModel
    {
        public string FileName { get; set; }
        public string PackageName { get; set; }
        public long FileSize { get; set; }
        public string Version { get; set; }
        public long CreateTime { get; set; }
        public string Path { get; set; }
    }
}
