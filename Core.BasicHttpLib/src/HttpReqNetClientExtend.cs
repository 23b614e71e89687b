using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace Core.BasicHttpLib
{
    /// <summary>
    /// Plain synchronous requests to the phone agent; a failed request is traced and gives null.
    /// </summary>
    public class HttpReqNetClientExtend
    {
        public string RequestHttpData(string url, int timeOut = 10000, string requestMethod = "", string requestData = "")
        {
            var data = RequestHttpByteData(url, timeOut, requestMethod, requestData);
            return data == null ? null : Encoding.UTF8.GetString(data);
        }

        public byte[] RequestHttpByteData(string url, int timeOut, string requestMethod = "", string requestData = "")
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = timeOut;
                request.Method = string.IsNullOrEmpty(requestMethod) ? (string.IsNullOrEmpty(requestData) ? "GET" : "POST") : requestMethod.ToUpper();
                if (!string.IsNullOrEmpty(requestData))
                {
                    var body = Encoding.UTF8.GetBytes(requestData);
                    request.ContentType = "application/json";
                    using (var stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }
                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
            catch (Exception e)
            {
                Trace.TraceError($"Request {url} failed: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Saves the body of url to savePath; a failed or short transfer leaves no file and returns false.
        /// </summary>
        public bool DownLoadData(string url, string savePath, int timeOut, string requestData)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = timeOut;
                if (!string.IsNullOrEmpty(requestData))
                {
                    var body = Encoding.UTF8.GetBytes(requestData);
                    request.Method = "POST";
                    using (var stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }
                using (var response = request.GetResponse())
                using (var input = response.GetResponseStream())
                using (var output = File.Create(savePath))
                {
                    input.CopyTo(output);
                    if (response.ContentLength >= 0 && output.Length != response.ContentLength)
                        throw new IOException($"connection closed after {output.Length} of {response.ContentLength} bytes");
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.TraceError($"Download {url} failed: {e.Message}");
                try { File.Delete(savePath); } catch { }
                return false;
            }
        }
    }
}
