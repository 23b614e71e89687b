/*
 * Extends strings with a size lookup that sends existing file paths to FileTool and every other
 * path to DirectoryTool.
 */
using System.IO;
using Utilities.FileOperation;

namespace Utilities.Extensions
{
    public static class FolderExtension
    {
        /// <summary>
        /// 获取文件或文件夹的大小
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public static long ToFolderSize(this string dirPath)
        {
            // Missing paths also fall through to the folder branch.
            if (File.Exists(dirPath))
            {
                return FileTool.GetFileSize(dirPath);
            }

            //获取文件夹大小
            return DirectoryTool.GetFolderSize(dirPath);
        }

    }
}
