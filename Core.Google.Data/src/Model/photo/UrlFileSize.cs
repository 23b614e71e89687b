/*
 * Finds a remote file's size by sending an HTTP HEAD request and reading the response's
 * ContentLength; errors from GetResponse are not caught here.
 */
using System.Net;

namespace Core.Google.Data.Model.photo
{
    public class UrlFileSize
    {
        public static long GetSizeByHttpHeadRequest(string url)
        {
            WebRequest req = WebRequest.Create(url);
            req.Method = "HEAD";
            long fileSize = 0;
            using (WebResponse resp = req.GetResponse())
            {
                fileSize = resp.ContentLength;
            }
            return fileSize;
        }
    }
}
