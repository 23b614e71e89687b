/*
 * Holds an in-memory tree of directories and files keyed by relative path, and supports looking up
 * a directory and collecting the files under given paths. Paths are compared by their string hash
 * codes rather than by the strings themselves.
 */
using PartitionScan.Model.PartitionData;
using System.Collections.Generic;

namespace Module.Recover.Service
{
    class AndroidFileSystem
    {
        public bool IsDirectory { get; set; }

        public string FileName { get; set; }

        public AndroidFileSystem Parent { get; set; }

        public List<AndroidFileSystem> Child { get; private set; }

        public string RelativePath { get; set; }

        public int RelativePathHashCode
        {
            get
            {
                return RelativePath.GetHashCode();
            }
        }

        public AndroidFileSystem()
        {
            Child = new List<AndroidFileSystem>();
            // A node starts with an empty relative path, so GetDirectory("") returns such a node
            // itself.
            RelativePath = "";
        }

        /// <summary>
        /// Searches depth-first: it checks this node, then each child in order, and returns the
        /// first match or null when there is none.
        /// </summary>
        public AndroidFileSystem GetDirectory(string relativePath)
        {
            int hash = relativePath.GetHashCode();
            if (RelativePathHashCode == hash)
            {
                return this;
            }

            AndroidFileSystem directory = null;

            foreach (var item in Child)
            {
                directory = item.GetDirectory(relativePath);
                if (directory != null)
                {
                    break;
                }
            }

            return directory;
        }

        public List<AndroidFileSystem> GetFiles(List<string> relativePaths)
        {
            List<AndroidFileSystem> fs = new List<AndroidFileSystem>();

            // Results are concatenated, so overlapping paths such as "a" and "a/b" return the
            // files under "a/b" twice.
            relativePaths.ForEach(p => fs.AddRange(GetFiles(p)));

            return fs;
        }

        /// <summary>
        /// Only directory children are examined, and this node itself is never matched. The first
        /// matching directory yields all its nested files and ends the scan of its siblings.
        /// </summary>
        public List<AndroidFileSystem> GetFiles(string relativePath)
        {
            List<AndroidFileSystem> fs = new List<AndroidFileSystem>();

            foreach (var item in Child)
            {
                if (item.IsDirectory)
                {
                    if (item.RelativePathHashCode == relativePath.GetHashCode())
                    {
                        fs.AddRange(item.GetFiles());
                        break;
                    }
                    else
                    {
                        fs.AddRange(item.GetFiles(relativePath));
                    }
                }
            }

            return fs;
        }

        public List<AndroidFileSystem> GetFiles()
        {
            List<AndroidFileSystem> fs = new List<AndroidFileSystem>();

            // Returns every nested file depth-first, walking directory nodes without adding them.
            foreach (var item in Child)
            {
                if (item.IsDirectory)
                {
                    fs.AddRange(item.GetFiles());
                }
                else
                {
                    fs.Add(item);
                }
            }

            return fs;
        }
    }
}
