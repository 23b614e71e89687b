/*
 * Describes one running app: the process scan sets the package and memory (Rss times 1024), and
 * GetRuningApp adds the name and version.
 */
namespace Service.Clean.Model
{
    public class RuningAppModel
    {
        public string PackageName { get; set; }

        public long MemorySize { get; set; }

        public string AppName { get; set; }
        public string AppVersion { get; set; }
    }
}
