/*
 * Helpers that take the extension or file name off a URL or path; on failure they return an empty
 * string.
 */
using System;
using System.IO;

namespace Core.AndroidSupport.Utility
{
    public class HttpTools
    {
        public static string GetExtension(string url)
        {
            string text = "";
            try
            {
                // Takes the text after the last '.', so "a/b.mp4" gives "mp4". With no dot, the
                // whole string comes back, and null yields "".
                text =   url.Substring(url.LastIndexOf(".") + 1, url.Length - url.LastIndexOf(".") - 1);

            }
            catch (Exception)
            {
            }
            return text;
        }

        public static string ClearExistExtensionName(string fileName)
        {
            string text = fileName;
            try
            {
                text = Path.GetFileNameWithoutExtension(fileName);
            }
            catch (Exception)
            { }
            return text;
        }

        public static string GetFileName(string url)
        {
            string text = "";
            try
            {
                text = url.Substring(url.LastIndexOf("/") + 1, url.Length - url.LastIndexOf("/") - 1);

            }
            catch (Exception)
            {
            }
            return text;
        }
    }
}
