using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Utilities.FileOperation
{
    public static class DirectoryTool
    {
        public static bool DeleteFolder(string folderPath, Action<Exception> error = null)
        {
            try
            {
                if (Directory.Exists(folderPath))
                    Directory.Delete(folderPath, true);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("DeleteFolder <{0}> failed: {1}", folderPath, ex.Message);
                error?.Invoke(ex);
                return false;
            }
        }

        public static bool CreateFolder(string folderPath)
        {
            try
            {
                Directory.CreateDirectory(folderPath);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("CreateFolder <{0}> failed: {1}", folderPath, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Makes sure the folder exists and returns it; returns empty when it cannot be created.
        /// </summary>
        public static string CheckFolder(string folderPath)
        {
            return !string.IsNullOrEmpty(folderPath) && CreateFolder(folderPath) ? folderPath : string.Empty;
        }

        public static long GetFolderSize(string folderPath)
        {
            if (!Directory.Exists(folderPath))
                return 0;
            return Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
        }

        /// <summary>
        /// Returns the folder path itself when free, else "path (n)" with the first free n; creates it when asked.
        /// </summary>
        public static string GetAvailablePath(string folderPath, bool create)
        {
            string path = folderPath;
            for (int i = 1; Directory.Exists(path) || File.Exists(path); i++)
                path = string.Format("{0} ({1})", folderPath.TrimEnd('\\', '/'), i);
            if (create)
                CreateFolder(path);
            return path;
        }

        /// <summary>
        /// Shows a save file dialog and returns the chosen path, empty when cancelled.
        /// </summary>
        public static string SaveFileDialog(string title, string filter)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Title = title, Filter = filter };
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }
    }
}
