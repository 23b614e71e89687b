using Core.PartitionScan.Enum;
using System.Collections.Generic;

namespace PartitionScan.Utilities
{
    public class FileFilter
    {
        public FileType Type { get; set; }

        public List<string> Extensiones { get; set; } = new List<string>();
    }
}
