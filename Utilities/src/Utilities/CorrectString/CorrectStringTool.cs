/*
 * Cleans strings for use as file names or paths, and extracts parts of a path with fallbacks for
 * when System.IO.Path throws or returns empty. CorrectURL and CorrectFileName remove characters
 * with a regex and then with the platform's invalid-character lists. CorrectFileName first passes
 * the name through TryCheckDirNameOrFileName, which filters it with GetCurrentCharsName and limits
 * its length. Most Try* getters return an empty or fixed placeholder text instead of throwing.
 * GetAvailablePath finds a file name not yet on disk, and GetAttFileName shortens a path to its
 * last segments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Utilities.CorrectString
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class CorrectStringTool
    {
        /// <summary>
        /// 修正URL，去掉URL中的非法字符
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string CorrectURL(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            string pattern = "[\"\\0\uFFFD]\u007F";
            string filteredName = Regex.Replace(fileName, pattern, "");

            StringBuilder correctString = new StringBuilder();
            try
            {
                // Every character in the platform's invalid-path list is dropped in the loop
                // below.
                var invalidcharsInPath = System.IO.Path.GetInvalidPathChars();

                for (int i = 0; i < filteredName.Length; i++)
                {
                    char ch = filteredName[i];
                    int keyValue = ch;
                    // These four code points are always dropped, whether or not the platform list
                    // contains them.
                    if (keyValue == 0xFFFD || keyValue == 127 || keyValue == '|' || keyValue == 5)
                    {
                        continue;
                    }
                    var isContains = true;
                    foreach (var c in invalidcharsInPath)
                    {
                        if (c == ch)
                        {
                            isContains = false;
                            break;
                        }
                    }
                    // isContains is true when ch is not in the invalid list, so only those
                    // characters are kept.
                    if (isContains)
                    {
                        correctString.Append(filteredName[i]);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceInformation(string.Format("StackTrace:{0}---Message:{1}", e.StackTrace, e.Message));
            }

            return correctString.ToString();
        }

        /// <summary>
        /// 修正文件名，去掉文件名中的非法字符
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string CorrectFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            // Runs the file rules first, with a limit of 260 and no target path: it removes \ / :
            // * ? " < > |, and a name of 261 characters or more is cut to 258.
            fileName = TryCheckDirNameOrFileName(fileName, true, "");

            // One regex pass removes separators, wildcards, angle brackets, colon, quote, control
            // escapes, NUL and U+FFFD.
            string pattern = @"[\\\?\\/\*\|<>:\""\a\b\f\n\r\t\v\0\uFFFD]";
            string filteredName = Regex.Replace(fileName, pattern, "");
            StringBuilder correctString = new StringBuilder();
            try
            {
                // A second pass removes DEL and anything in the platform's invalid file-name list.
                var invalidcharsInPath = System.IO.Path.GetInvalidFileNameChars();

                for (int i = 0; i < filteredName.Length; i++)
                {
                    char ch = filteredName[i];
                    int keyValue = ch;
                    if (keyValue == 0xFFFD || keyValue == 127)
                    {
                        continue;
                    }
                    var isContains = true;
                    foreach (var c in invalidcharsInPath)
                    {
                        if (c == ch)
                        {
                            isContains = false;
                            break;
                        }
                    }
                    if (isContains)
                    {
                        correctString.Append(filteredName[i]);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(string.Format("StackTrace:{0}---Message:{1}", e.StackTrace, e.Message));
            }

            string inputName = correctString.ToString();

            if (!string.IsNullOrEmpty(inputName))
            {
                // Removes "AUX" in the six listed case forms anywhere in the name, not only as the
                // whole name; for example "auxiliary" becomes "iliary".
                inputName = inputName.Replace("AUX", "");
                inputName = inputName.Replace("AUx", "");
                inputName = inputName.Replace("AuX", "");
                inputName = inputName.Replace("aUX", "");
                inputName = inputName.Replace("aUx", "");
                inputName = inputName.Replace("aux", "");
            }
            if (string.IsNullOrEmpty(inputName))
            {
                // If every character was removed, the fixed text "unknown name" is returned
                // instead of an empty string.
                inputName = "unknown name";
            }
            else
            {
                fileName = fileName.TrimEnd();
                if (fileName.EndsWith("."))
                {
                    fileName = fileName.Replace(".", "");
                }
            }
            return inputName;
        }

        /// <summary>
        /// Returns null for empty input. Otherwise it filters characters, then limits the length to
        /// 248 for folders or 260 for files, minus the length of targetPath. A name over the limit
        /// is cut to the limit minus 2. Example: a folder with a 240-character targetPath gets a
        /// limit of 8, so a 9-character name becomes 6.
        /// </summary>
        public static string TryCheckDirNameOrFileName(string checkName, bool isFile, string targetPath = "")
        {
            if (string.IsNullOrEmpty(checkName))
            {
                return null;
            }

            var maxContain = 248;
            checkName = GetCurrentCharsName(checkName, !isFile);

            if (!isFile)
            {
                if (!string.IsNullOrEmpty(targetPath))
                {
                    if (maxContain > targetPath.Length)
                    {
                        maxContain = maxContain - targetPath.Length;
                    }
                    else
                    {
                        // When targetPath is at least as long as the limit, a floor of 10 is used,
                        // so longer names are cut to 8 characters.
                        maxContain = 10;
                    }
                }

                if (checkName.Length > maxContain)
                {
                    return checkName.Substring(0, maxContain - 2);
                }
            }
            else
            {
                maxContain = 260;
                if (!string.IsNullOrEmpty(targetPath))
                {
                    if (maxContain > targetPath.Length)
                    {
                        maxContain = maxContain - targetPath.Length;
                    }
                    else
                    {
                        maxContain = 10;
                    }
                }
                if (checkName.Length > maxContain)
                {
                    return checkName.Substring(0, maxContain - 2);
                }
            }
            return checkName;
        }

        public static string GetCurrentCharsName(string resourceName, bool isFolder)
        {
            string[] cArrInvalid;


            // Only the folder list contains ".", so folder names lose every dot while file names
            // keep their extension dot.
            cArrInvalid = isFolder == true ? new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|", "." } : new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };

            StringBuilder correctString = new StringBuilder();

            for (int i = 0; i < resourceName.Length; i++)
            {
                char ch = resourceName[i];
                int keyValue = ch;
                // Same fixed set of dropped code points as CorrectURL, checked before the list
                // comparison.
                if (keyValue == 0xFFFD || keyValue == 127 || keyValue == '|' || keyValue == 5)
                {
                    continue;
                }
                var isContains = true;
                foreach (var c in cArrInvalid)
                {
                    if (c == new string(new char[] { ch }))
                    {
                        isContains = false;
                        break;
                    }
                }
                if (isContains)
                {
                    correctString.Append(resourceName[i]);
                }
            }

            resourceName = correctString.ToString();
            return resourceName;
        }

        /// <summary>
        /// 将找不到getfoldername换成建议的写法，提供给传文件夹，以获取文件夹名的地方使用
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string TryGetFolderName(string path)
        {
            // Path.GetFileName returns empty for a path ending in a separator. For "C:\Music\",
            // the fallback splits on separators, takes "Music" and passes it through
            // CorrectFileName. If there are no segments, it returns "Unkonwn folder name".
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }

            string returnResult = "";
            try
            {
                returnResult = System.IO.Path.GetFileName(path);
            }
            catch (Exception e)
            {
                returnResult = "";
            }


            if (string.IsNullOrEmpty(returnResult))
            {
                path = path.Replace("//", "|").Replace("\\", "|").Replace("/", "|");
                var splitPath = path.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                if (null != splitPath && splitPath.Count() > 0)
                {
                    returnResult = splitPath.Last();
                    returnResult = CorrectFileName(returnResult);
                }
                else
                {
                    returnResult = "Unkonwn folder name";
                }
            }
            return returnResult;
        }

        /// <summary>
        /// The fallback runs only when Path throws or returns empty. It keeps everything before the
        /// last dot, including any directory part. ".txt" has its dot at index 0, so it ends as
        /// "Unkonwn name".
        /// </summary>
        public static string TryGetFileNameWithoutExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }

            string returnResult = "";
            try
            {
                returnResult = System.IO.Path.GetFileNameWithoutExtension(path);
            }
            catch (Exception e)
            {
                returnResult = "";
            }
            //GetFileNameWithoutExtension 无法获取带后缀的名字
            //考虑是这个函数在转换的过程中替换掉了.后面的内容
            if (string.IsNullOrEmpty(returnResult))
            {
                try
                {
                    int index = path.LastIndexOf(".");
                    if (index > 0)
                    {
                        returnResult = path.Substring(0, index);
                    }
                }
                catch (Exception e)
                {
                    returnResult = "";
                }
            }
            if (string.IsNullOrEmpty(returnResult))
            {
                returnResult = "Unkonwn name";
            }
            return returnResult;
        }

        public static string TryGetFilePathWithoutExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }

            string returnResult = "";
            try
            {
                var dir = System.IO.Path.GetDirectoryName(path);
                // Example: "C:\a\b.txt" gives "C:\a\b". For a root such as "C:\", GetDirectoryName
                // returns null and Combine throws, which sends control to the dot-based fallback.
                var name = System.IO.Path.GetFileNameWithoutExtension(path);
                returnResult = System.IO.Path.Combine(dir, name);
            }
            catch (Exception e)
            {
                returnResult = "";
            }
            //GetFileNameWithoutExtension 无法获取带后缀的名字
            //考虑是这个函数在转换的过程中替换掉了.后面的内容
            if (string.IsNullOrEmpty(returnResult))
            {
                try
                {
                    int index = path.LastIndexOf(".");
                    if (index > 0)
                    {
                        returnResult = path.Substring(0, index);
                    }
                }
                catch (Exception e)
                {
                    returnResult = "";
                }
            }
            if (string.IsNullOrEmpty(returnResult))
            {
                returnResult = "Unkonwn name";
            }
            return returnResult;
        }


        public static string TryGetRootName(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length == 0)
            {
                return "";
            }

            string returnResult = "";
            try
            {
                // A relative path has no root, so the fallback takes its first two characters;
                // "ab\c" gives "ab". A rootless path of two characters or fewer returns "".
                returnResult = System.IO.Path.GetPathRoot(path);
            }
            catch (Exception e)
            {
                returnResult = "";
            }
            if (string.IsNullOrEmpty(returnResult) && path.Length > 2)
            {
                returnResult = path.Substring(0, 2);
            }
            return returnResult;
        }

        public static bool CheckRootNameIsEqual(string checkName, string compareName)
        {
            if (string.IsNullOrEmpty(checkName) || string.IsNullOrEmpty(compareName))
            {
                return false;
            }
            checkName.Replace(checkName, "\\").Replace(checkName, "/").ToLower();
            var currentName = checkName.Replace(compareName, "\\").Replace(compareName, "/").ToLower();
            if (checkName.Contains(currentName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 修正获取扩展名的方法
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string TryGetExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            String extension = "";
            try
            {
                // GetExtension keeps the dot: "a.mp3" gives ".mp3". In the fallback, a tail that
                // contains a separator is rejected, so "dir.v2\file" gives "".
                extension = System.IO.Path.GetExtension(path);
            }
            catch (Exception e)
            {
                extension = "";
                Trace.TraceInformation("Exception:" + e.Message + "\r\n StackTrace:" + e.StackTrace + "TryGetExtension Path:" + path);
            }
            if (string.IsNullOrEmpty(extension))
            {
                try
                {
                    int index = path.LastIndexOf(".");
                    if (index > 0)
                    {
                        extension = path.Substring(index, path.Length - index);
                        if (extension.Contains("\\") || extension.Contains("/"))
                        {
                            extension = "";
                        }
                    }
                }
                catch (Exception e)
                {
                    extension = "";
                }
            }
            return extension;
        }

        /// <summary>
        /// 修正获取文件名的方法
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string TryGetFileName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            var returnValue = "";
            try
            {
                // Takes the part after the last separator: "C:\a\b.mp3" gives "b.mp3", and a path
                // ending in a separator gives "".
                returnValue = System.IO.Path.GetFileName(path);
            }
            catch (Exception e)
            {
                returnValue = "";
                Trace.TraceInformation("Exception:" + e.Message + "\r\n StackTrace:" + e.StackTrace + "TryGetExtension Path:" + path);
            }
            if (string.IsNullOrEmpty(returnValue))
            {
                try
                {
                    int index = path.LastIndexOf("/");
                    if (index > 0)
                    {
                        returnValue = path.Substring(index, path.Length - index);
                        if (returnValue.Contains("\\") || returnValue.Contains("/"))
                        {
                            returnValue = "";
                        }
                    }
                }
                catch (Exception e)
                {
                    returnValue = "";
                }
            }
            return returnValue;
        }

        /// <summary>
        /// 替换文件名方法
        /// </summary>
        /// <returns></returns>
        public static string GetAvailablePath(string DestFilePath)
        {
            // Returns the first path not on disk. Example: if "C:\d\song.mp3" exists, it tries
            // "song(1).mp3". If that also exists, the trailing "(1)" is rewritten with the
            // counter, giving "song(2).mp3", and so on.
            string filePath = DestFilePath;
            int resultID = 0;
            string path = Path.GetDirectoryName(DestFilePath);
            string extensionName = Path.GetFileNameWithoutExtension(DestFilePath);
            string extension = Path.GetExtension(DestFilePath);
            // Matches a parenthesised number at the end of the name. A match at index 0 and no
            // match both give Index 0, so only a suffix after other text is rewritten in place.
            Regex re = new Regex(@"\(\d*\)$");

            while (true)
            {
                filePath = Path.Combine(path, string.Format("{0}{1}", extensionName, extension));

                if (!File.Exists(filePath))
                {
                    break;
                }
                else
                {
                    resultID++;

                    if (re.Match(extensionName).Index > 0)
                    {
                        extensionName = Regex.Replace(extensionName, @"(?<=\()(\d*)(?=\)$)", resultID.ToString());
                        filePath = string.Format("{0}{1}", extensionName, extension);
                    }
                    else
                    {
                        extensionName = string.Format("{0}({1})", extensionName, resultID);
                        filePath = string.Format("{0}{1}", extensionName, extension);
                    }
                }
            }
            return filePath;
        }
    

        public static string GetAttFileName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }

            String returnResult = "";
            // All separators become "|", and empty pieces are removed by the split.
            path = path.Replace("\\", "|").Replace("//", "|").Replace("/", "|").Replace("||", "|");
            var splitPath = path.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (null != splitPath && splitPath.Count() > 0)
            {
                StringBuilder value = new StringBuilder();
                // Four or more segments keep the last three, exactly three keep the last two, and
                // fewer keep only the last. Example: "C:\a\b\c\d.txt" gives "b/c/d.txt".
                if (splitPath.Length > 3)
                {
                    value.Append(splitPath[splitPath.Length - 3]);
                    value.Append("/");
                }
                if (splitPath.Length > 2)
                {
                    value.Append(splitPath[splitPath.Length - 2]);
                    value.Append("/");
                }
                value.Append(splitPath[splitPath.Length - 1]);
                returnResult = value.ToString();
            }
            return returnResult;
        }
    }
}
