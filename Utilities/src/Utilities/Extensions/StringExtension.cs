using System.IO;
using Utilities.AES;
using Utilities.FileOperation;

namespace Utilities.Extensions
{
    public static class StringExtension
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsExistsFile(this string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        public static bool IsExistsFolder(this string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        public static string Combine(this string path, params string[] paths)
        {
            string result = path;
            foreach (var p in paths)
                result = Path.Combine(result, p);
            return result;
        }

        public static string GetExtension(this string path)
        {
            return string.IsNullOrEmpty(path) ? path : Path.GetExtension(path);
        }

        /// <summary>
        /// The part after the last '/' or '\\' (also for web addresses).
        /// </summary>
        public static string GetFileName(this string path)
        {
            return string.IsNullOrEmpty(path) ? path : path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        public static string AESDecrypt(this string value, bool returnNull)
        {
            return Utilities.EncryptAndDecrypt.AESManage.AESDecrypt(value, returnNull);
        }

        public static string GetAvailableFileName(this string fileName)
        {
            return FileTool.GetAvailableFileName(fileName);
        }

        public static string Format(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static string StringFormat(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// AES-encrypts the text with the default key (the form in which settings keys are stored).
        /// </summary>
        public static string EncryptString(this string value)
        {
            return AESManage.AESEncrypt(value, false);
        }
    }
}
