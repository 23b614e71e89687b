/*
 * Downloads a URL to a file and reports progress through one shared ProgressData instance. When
 * resuming, Download sends a Range header based on the existing file length, chooses Append or
 * Create from the response status, then copies the stream in DownloadChunkSize pieces and invokes
 * the callback after each write. The callback also fires before the request, when the response is
 * accepted, and again in finally. UploadFile only checks its argument and throws
 * NotSupportedException.
 */
using Core.BasicHttpLib.InterfaceCommon;
using Core.BasicHttpLib.Model;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Core.BasicHttpLib.imp
{
    public class calriVioHttpFile : IHttpFile
    {
        /// <summary>
        /// 5 * 1024 * 1024 = 5,242,880 bytes. The value sizes the buffer and caps each read, so it
        /// must be positive; with zero, the first read returns 0 and nothing is written.
        /// </summary>
        private int downloadChunkSize = 1024 * 1024 * 5;
        /// <summary>
        /// 下载文件时，数据切片的大小
        /// </summary>
        public int DownloadChunkSize
        {
            get { return downloadChunkSize; }
            set { downloadChunkSize = value; }
        }

        /// <summary>
        /// Appends to SavePath only when the server answers with partial content; otherwise an
        /// existing file is overwritten with the full body.
        /// </summary>
        public async Task<HttpRespData> Download(DownloadReqData downloadReqData, HttpReqData httpReqData, Action<ProgressData> onProgress)
        {
            var progressData = new ProgressData();
            progressData.TaskId = downloadReqData.TaskId;
            if (httpReqData == null)
                throw new ArgumentException("httpReqData is null");
            if (string.IsNullOrEmpty(downloadReqData.SavePath))
                throw new ArgumentException("savePath is null");

            HttpClient httpClient = new HttpClient();
            HttpRespData httpRespData = new HttpRespData();
            try
            {
                if (httpReqData.Headers != null)
                {
                    foreach (var key in httpReqData.Headers.Keys)
                        httpClient.DefaultRequestHeaders.Add(key, httpReqData.Headers[key]);
                }
                
                // Resume example: a 1000-byte partial file with FileSize 5000 sends
                // "bytes=1000-5000", while an empty or absent file sends no Range and the server
                // returns the whole file.
                if(downloadReqData.ContinueLoad)
                {
                    if(File.Exists(downloadReqData.SavePath))
                    {
                        FileInfo fileInfo = new FileInfo(downloadReqData.SavePath);
                        if (fileInfo.Length > 0)
                            httpClient.DefaultRequestHeaders.Add("RANGE", "bytes=" + fileInfo.Length.ToString() + "-" + downloadReqData.FileSize.ToString());
                    }
                }

                progressData.State = TaskState.waiting;
                onProgress?.Invoke(progressData);
                using (HttpResponseMessage response = await httpClient.GetAsync(httpReqData.Url))
                {
                    // Any other status throws before HttpStatusCode is recorded, so the result
                    // keeps its default status.
                    if(response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        throw new ArgumentException("Url is Not Found");
                    }

                    progressData.State = TaskState.running;
                    onProgress?.Invoke(progressData);

                    httpRespData.HttpStatusCode = response.StatusCode;
                    response.EnsureSuccessStatusCode();

                    using (var stream = await response.Content.ReadAsStreamAsync())
                    {
                        // Create truncates because a 200 body starts at byte 0, and appending it
                        // would duplicate the bytes already on disk.
                        using (FileStream fs = new FileStream(downloadReqData.SavePath, response.StatusCode == HttpStatusCode.PartialContent ? FileMode.Append : FileMode.Create, FileAccess.Write))
                        {
                            byte[] buffer = new byte[downloadChunkSize];

                            // 加入下面代码 修复断点续传progress问题
                            progressData.TotalSize = downloadReqData.FileSize;
                            int readLen = 0;
                            // ReadAsync may return fewer bytes than requested, so only readLen
                            // bytes are written and counted, and a return of 0 ends the loop.
                            while ((readLen = await stream.ReadAsync(buffer, 0, downloadChunkSize)) > 0)
                            {
                                await fs.WriteAsync(buffer, 0, readLen);
                                // Received counts only the bytes from this response and starts at
                                // 0 even when resuming.
                                progressData.Received += readLen;
                                onProgress?.Invoke(progressData);
                            }
                            // 自然结束
                            progressData.State = TaskState.succeed;
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // 下载失败，暂时是网络问题，可继续下载
                progressData.State = TaskState.running;

                // Failures go to the trace listeners with the URL and the exception message and
                // are not rethrown to the caller.
                Trace.TraceInformation("download <" + httpReqData.Url + ">" + " failed: " + ex.Message);
            }
            catch (Exception ex)
            {
                // 下载失败，暂时是网络问题，可继续下载
                progressData.State = TaskState.running;
                Trace.TraceInformation("download <" + httpReqData.Url + ">" + " failed: " + ex.Message);
            }
            finally 
            {
                if(httpClient != null)
                {
                    httpClient.Dispose();
                }

                // This runs on every path through the try, after the file stream is closed, so the
                // callback gets one last report.
                onProgress?.Invoke(progressData);
            }
            return httpRespData;
        }
        

        /// <summary>
        /// Not async, so both exceptions are thrown directly at the call.
        /// </summary>
        public Task<HttpRespData> UploadFile(HttpReqData httpReqData, Action<ProgressData> onProgress)
        {
            if (httpReqData == null)
                throw new ArgumentException("httpReqData is null");

            throw new NotSupportedException();
        }
    }
}
