using System.Collections.Generic;
using System.Linq;

namespace Core.AndroidSupport
{
    /// <summary>
    /// One node of a phone folder tree rebuilt from a recursive listing: a directory or a file.
    /// </summary>
    public class AndroidFileSystem
    {
        public string FileName { get; set; }

        /// <summary>Full phone path of the node, e.g. "/sdcard/Download/a.jpg".</summary>
        public string RelativePath { get; set; }

        public bool IsDirectory { get; set; }

        public AndroidFileSystem Parent { get; set; }

        public List<AndroidFileSystem> Child { get; } = new List<AndroidFileSystem>();

        /// <summary>The node (this one or below it) whose path is path, or null.</summary>
        public AndroidFileSystem GetDirectory(string path)
        {
            if (RelativePath == path)
                return this;
            return Child.Select(c => c.GetDirectory(path)).FirstOrDefault(c => c != null);
        }

        /// <summary>Every file below the directory at path, at any depth; empty when there is no such directory.</summary>
        public List<AndroidFileSystem> GetFiles(string path)
        {
            AndroidFileSystem directory = GetDirectory(path);
            var files = new List<AndroidFileSystem>();
            if (directory != null)
                Collect(directory, files);
            return files;
        }

        private static void Collect(AndroidFileSystem node, List<AndroidFileSystem> files)
        {
            foreach (AndroidFileSystem child in node.Child)
            {
                if (child.IsDirectory)
                    Collect(child, files);
                else
                    files.Add(child);
            }
        }
    }
}
