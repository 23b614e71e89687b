/*
 * Static helpers that URL-encode and URL-decode strings with HttpUtility, passing null or empty
 * input back unchanged.
 */
using System;
using System.Web;

namespace Core.Http.Utilities
{
    /// <summary>
    /// 网址进行转码
    /// </summary>
    public static class HttpUtilityTools
    {
        public static string RequestUrlEncode(string url)
        {
            if (String.IsNullOrEmpty(url))
            {
                return url;
            }

            return HttpUtility.UrlEncode(url);
        }
        /// <summary>
        /// Decoding turns "+" into a space and %XX escapes into characters: "a+b%2Ftxt" becomes "a
        /// b/txt".
        /// </summary>
        public static string RequestUrlDecodee(string url)
        {
            if (String.IsNullOrEmpty(url))
            {
                return url;
            }

            return HttpUtility.UrlDecode(url);
        }
    }

}
