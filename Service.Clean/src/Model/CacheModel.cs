/*
 * Holds one file that the cache or large-file scan reported.
 */
namespace Service.Clean.Model
{
    public class CacheModel
    {
        public string Path { get; set; }
        public long Size { get; set; }
        public string FileType { get; set; }
    }
}
