/*
 * Storage figures for one storage area: available and total size, kind and root path.
 */
namespace Core.AndroidSupport.Model
{
    public class AdHttpStorageTrack
    {
        public long available { get; set; }
        public string storageKind { get; set; }
        public long totalSize { get; set; }
        public string rootPath { get; set; }
    }
}
