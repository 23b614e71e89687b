/*
 * Uploads a stream to an HTTP endpoint as a single multipart/form-data POST and sends the target
 * path in a "path" header. Both UploadFile overloads build the same boundary, part header and
 * footer, and compute the exact body length. They then get a request stream from TryConnect, which
 * sets the method, length and content type through ReallyConnect. The body is copied in 1 MiB
 * chunks, and the skip flag and CheckThread from the ThreadControl base are consulted before each
 * write. The first overload reports chunk sizes and progress through events and returns success;
 * the second adds caller headers and returns the response text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Net;
using Core.BasicHttpLib;
using Utilities;
using Utilities.ThreadOperation;

namespace Core.Http
{
    public class ImportAndroidUtils : ThreadControl
    {
        /// <summary>
        /// Raised once per written chunk with the task id and that chunk's byte count, not a
        /// running total.
        /// </summary>
        public event Action<string, double> UploadSizeEvent;
        /// <summary>
        /// Raised per chunk with the fraction sent so far. The denominator includes the header and
        /// footer bytes, so the value stays just below 1.0 after the last chunk.
        /// </summary>
        public event Action<string, double> UploadProgressEvent;
        /// <summary>
        /// Returns true only when the response was read, and any exception ends in false. The
        /// caller's stream is closed in every case, so the caller must not reuse it.
        /// </summary>
        public bool UploadFile(string url, Stream stream, string phonepath,bool merge,string taskID, int timeOut = 30000)
        {
            bool result = false;
            try
            {
                // Timeouts below 30000 ms are raised to it, so 5000 becomes 30000; larger values
                // pass through unchanged.
                timeOut = Math.Max(30000, timeOut);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Timeout = timeOut;
                request.Headers.Add("path", phonepath);
                request.Headers.Add("merge", merge ? "true":"false");

                // Length needs a seekable stream; otherwise the throw lands in the outer catch and
                // the method returns false.
                long fileSize = stream.Length;

                //初始化容器
                string boundary = System.Guid.NewGuid().ToString();

                //待上传文件的固定贴头
                StringBuilder sbHeader = new System.Text.StringBuilder();
                // The part header, file bytes and footer share one boundary, which is also quoted
                // in the Content-Type set by ReallyConnect.
                sbHeader.Append(string.Format("--{0}\r\n", boundary));
                sbHeader.Append("Content-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(phonepath) + "\"\r\n");
                sbHeader.Append("Content-Type: text/plain; charset=utf-8\r\n\r\n");
                string header = sbHeader.ToString();
                byte[] headerbytes = Encoding.UTF8.GetBytes(header);

                //结尾贴头
                string footer = string.Format("\r\n--{0}--\r\n", boundary);
                byte[] footerbytes = Encoding.UTF8.GetBytes(footer);

                // Must equal the bytes actually written. ReallyConnect turns off write buffering,
                // so this length is declared up front and any mismatch makes the request fail.
                long contentLength = headerbytes.Length + fileSize + footerbytes.Length;

                long currentSize = 0;
                //开始传文件
                using (Stream reqStream = TryConnect(boundary, contentLength, "POST", request, url))
                {
                    reqStream.Write(headerbytes, 0, headerbytes.Length);
                    int bufferLength = 1048576;
                    byte[] buffer = new byte[bufferLength];
                    int len = 0;
                    // With the 1048576-byte buffer, a 2.5 MiB file goes out as chunks of 1 MiB, 1
                    // MiB and 0.5 MiB.
                    while ((len = stream.Read(buffer, 0, bufferLength)) > 0)
                    {
                        // A skip request stops the copy, but the footer is still written after the
                        // loop.
                        if( IsSkip )
                        {
                            result = false;
                            break;
                        }
                        CheckThread();
                        reqStream.Write(buffer, 0, len);
                        currentSize += len;
                        UploadSizeEvent?.Invoke(taskID,len);
                        UploadProgressEvent?.Invoke( taskID, (double)currentSize / (double)contentLength );
                    }
                    // The closing boundary ends the multipart body; the request stream is disposed
                    // right after, before the response is read.
                    reqStream.Write(footerbytes, 0, footerbytes.Length);
                }
                if (request != null)
                {
                    try
                    {
                        // Reading the response completes the request; its body is only echoed to
                        // the console here.
                        using (WebResponse webResponse = request.GetResponse())
                        {
                            using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                            {
                                var s = sr.ReadToEnd();
                                Console.WriteLine(s);
                            }
                        }
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("upload to <" + phonepath + "> failed: " + ex.Message);
                    }
                }
                else
                {
                    WriteWarning("upload to <" + phonepath + "> failed: request is null");
                }
                Console.WriteLine("currentSize:" + currentSize.ToString() + "===fileSize:" + fileSize.ToString());
            }
            catch (Exception ex)
            {
                result = false;
                Trace.TraceInformation("upload <" + phonepath + "> to <" + url + "> failed: " + ex.Message);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return result;
        }

        /// <summary>
        /// Performs the same upload as the overload above, with optional extra headers. Returns the
        /// response body, or an empty string on any failure, and raises no progress events. It also
        /// closes the caller's stream.
        /// </summary>
        public string UploadFile(string url, Stream stream, string phonepath, int timeOut = 30000, List<HeaderEntity> headers = null)
        {
            string result = "";
            try
            {
                timeOut = Math.Max(30000, timeOut);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Timeout = timeOut;
                request.Headers.Add("path", phonepath);
                if(headers!= null )
                {
                    // These are added before TryConnect, so ReallyConnect's headers follow them on
                    // the same request.
                    foreach (var item in headers)
                        request.Headers.Add(item.Header, item.Value);
                }

                long fileSize = stream.Length;

                //初始化容器
                string boundary = System.Guid.NewGuid().ToString();

                //待上传文件的固定贴头
                StringBuilder sbHeader = new System.Text.StringBuilder();
                sbHeader.Append(string.Format("--{0}\r\n", boundary));
                sbHeader.Append("Content-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(phonepath) + "\"\r\n");
                sbHeader.Append("Content-Type: text/plain; charset=utf-8\r\n\r\n");
                string header = sbHeader.ToString();
                byte[] headerbytes = Encoding.UTF8.GetBytes(header);

                //结尾贴头
                string footer = string.Format("\r\n--{0}--\r\n", boundary);
                byte[] footerbytes = Encoding.UTF8.GetBytes(footer);

                long contentLength = headerbytes.Length + fileSize + footerbytes.Length;

                long currentSize = 0;
                //开始传文件
                using (Stream reqStream = TryConnect(boundary, contentLength, "POST", request, url))
                {
                    reqStream.Write(headerbytes, 0, headerbytes.Length);
                    int bufferLength = 1048576;
                    byte[] buffer = new byte[bufferLength];
                    int len = 0;
                    // Only a local byte count is kept here; nothing is reported per chunk.
                    while ((len = stream.Read(buffer, 0, bufferLength)) > 0)
                    {
                        if (IsSkip)
                        {
                            result = "";
                            break;
                        }
                        CheckThread(); 
                        reqStream.Write(buffer, 0, len);
                        currentSize += len;

                    }
                    reqStream.Write(footerbytes, 0, footerbytes.Length);
                }
                if (request != null)
                {
                    try
                    {
                        using (WebResponse webResponse = request.GetResponse())
                        {
                            using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                            {
                                // The raw response text becomes the return value; a failure here
                                // leaves it empty and only traces the error.
                                result = sr.ReadToEnd();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("upload to <" + phonepath + "> failed: " + ex.Message);
                    }
                }
                else
                {
                    WriteWarning("upload to <" + phonepath + "> failed: request is null");
                }
                Console.WriteLine("currentSize:" + currentSize.ToString() + "===fileSize:" + fileSize.ToString());
            }
            catch (Exception ex)
            {
                result  ="";
                Trace.TraceInformation("upload <" + phonepath + "> to <" + url + "> failed: " + ex.Message);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return result;
        }
                
        /// <summary>
        /// Makes one attempt inside the loop, since tryCount is 1, and sleeps 1000 ms after a
        /// failure. If no stream came back, it calls ReallyConnect once more outside any try, so a
        /// second failure propagates to UploadFile's outer catch.
        /// </summary>
        private Stream TryConnect(string boundary, long contentLength, string method, HttpWebRequest request, string accessToken)
        {
            Stream stream = null;
            for (int tryCount = 1, i = 0; i < tryCount; ++i)
            {
                try
                {
                    stream = ReallyConnect(boundary, contentLength, method, request, accessToken);
                    if (stream != null)
                    {
                        return stream;
                    }
                }
                catch (WebException)
                {
                    // Discards any partly opened stream so the later attempt starts from null.
                    if (stream != null)
                    {
                        stream.Dispose();
                        stream = null;
                    }
                    Thread.Sleep(1000 * tryCount);
                }
                catch (Exception e)
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                        stream = null;
                    }
                    Trace.TraceInformation("upload TryConnect exception : " + e.StackTrace);
                    Thread.Sleep(1000 * tryCount);
                }
            }
            if (stream == null)
            {
                stream = ReallyConnect(boundary, contentLength, method, request, accessToken);
            }
            return stream;
        }

        /// <summary>
        /// Sets the method, length and multipart content type, then opens the request stream that
        /// UploadFile writes the body into.
        /// </summary>
        private Stream ReallyConnect(string boundary, long contentLength, string method, HttpWebRequest request, string accessToken)
        {
            request.Method = method;
            request.ContentLength = contentLength;
            request.Headers.Add("Authorization", string.Format("Bearer {0}", accessToken));
            request.Headers.Add("Accept-Encoding", "gzip, deflate");
            // Disabling buffering streams the body straight out instead of holding it in memory,
            // which is why ContentLength must be set before GetRequestStream.
            request.AllowWriteStreamBuffering = false;
            request.ContentType = string.Format("multipart/form-data; boundary=\"{0}\"", boundary);

            return request.GetRequestStream();
        }

        /// <summary>
        /// Nothing extra is done on pause; the upload loops poll IsSkip and CheckThread themselves.
        /// </summary>
        public override void OnThreadPaused()
        {
        }


        /// <summary>
        /// Nothing extra is done on skip; the copy loop sees IsSkip before its next write and
        /// stops.
        /// </summary>
        public override void OnCurretnThreadSkiped(ThreadHandle handle)
        {
        }
    }
}
