using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace Core.BasicHttpLib
{
    /// <summary>
    /// One synchronous request: set the headers, then GetHttpResponse sends the body and reads the reply.
    /// A request that gets no reply gives null.
    /// </summary>
    public class HttpReqNetClient
    {
        private readonly HttpWebRequest _request;

        public HttpReqNetClient(string url, string method = "GET")
        {
            _request = (HttpWebRequest)WebRequest.Create(url);
            _request.Method = method;
        }

        public void TimeOutSet(int timeOut)
        {
            _request.Timeout = timeOut;
        }

        public void ContentType(string contentType)
        {
            _request.ContentType = contentType;
        }

        public void AcceptSet(string accept)
        {
            _request.Accept = accept;
        }

        public void AddHead(string key, string value)
        {
            _request.Headers.Add(key, value);
        }

        public HttpResponse GetHttpResponse(string data)
        {
            return GetHttpResponse(string.IsNullOrEmpty(data) ? null : Encoding.UTF8.GetBytes(data));
        }

        public HttpResponse GetHttpResponse(byte[] data)
        {
            var response = Send(data);
            if (response == null) return null;
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return new HttpResponse() { ResponseCode = response.StatusCode.ToString(), ResponseBody = reader.ReadToEnd() };
            }
        }

        /// <summary>
        /// The reply stream is left open for the caller to read.
        /// </summary>
        public HttpResponse GetDownloadResponse()
        {
            var response = Send(null);
            return response == null ? null : new HttpResponse() { ResponseCode = response.StatusCode.ToString(), ResponseStream = response.GetResponseStream() };
        }

        private HttpWebResponse Send(byte[] data)
        {
            try
            {
                if (data != null && data.Length > 0)
                {
                    _request.ContentLength = data.Length;
                    using (var stream = _request.GetRequestStream())
                        stream.Write(data, 0, data.Length);
                }
                return (HttpWebResponse)_request.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                return response;
            }
            catch (Exception e)
            {
                Trace.TraceError($"Request {_request.RequestUri} failed: {e.Message}");
                return null;
            }
        }
    }
}
