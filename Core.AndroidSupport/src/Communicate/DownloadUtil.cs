using Core.BasicHttpLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Core.AndroidSupport.Communicate
{
    /// <summary>
    /// One file to fetch from the phone: requestUrl is the full download address, exportUrl the local folder.
    /// </summary>
    public class ExportRequestEntity
    {
        public string fileName { get; set; }
        public long fileSize { get; set; }
        public string requestUrl { get; set; }
        public string ip { get; set; }
        public string exportUrl { get; set; }
    }

    /// <summary>
    /// Downloads a list of phone files one after another, honouring the task's pause, skip and cancel; the
    /// counterpart of UploadFileUtil.
    /// </summary>
    public class DownloadUtil
    {
        public event Action<string> CurrentFileSavePathEvent;

        public async Task<string> DownLoadAllList(List<ExportRequestEntity> exports, string targetPath, Action<bool, int, int> transferSuccessEvent,
            Action<double> progressEvent, Action<string> singleTransferItemEvent, TaskModel task, bool isKeepCreateDate = false)
        {
            string lastPath = "";
            long totalSize = 0, doneSize = 0;
            exports.ForEach(e => totalSize += e.fileSize);
            foreach (ExportRequestEntity item in exports)
            {
                if (task.AutoReset != null && task.IsSuspend)
                    task.AutoReset.WaitOne();
                if (task.IsSkip || task.cts.IsCancellationRequested)
                {
                    transferSuccessEvent?.Invoke(false, 0, 1);
                    continue;
                }
                singleTransferItemEvent?.Invoke(item.fileName);
                string folder = string.IsNullOrEmpty(item.exportUrl) ? targetPath : item.exportUrl;
                string path = Path.Combine(folder, item.fileName);
                try
                {
                    Directory.CreateDirectory(folder);
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.requestUrl);
                    request.Timeout = 20000;
                    using (WebResponse response = await request.GetResponseAsync())
                    using (Stream input = response.GetResponseStream())
                    using (FileStream output = File.Create(path))
                    {
                        byte[] buffer = new byte[64 * 1024];
                        int read;
                        long received = 0;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            received += read;
                            doneSize += read;
                            if (totalSize > 0)
                                progressEvent?.Invoke(doneSize * 100.0 / totalSize);
                        }
                        if (response.ContentLength >= 0 && received != response.ContentLength)
                            throw new IOException($"connection closed after {received} of {response.ContentLength} bytes");
                    }
                    lastPath = path;
                    CurrentFileSavePathEvent?.Invoke(path);
                    transferSuccessEvent?.Invoke(true, 1, 1);
                }
                catch (Exception ex)
                {
                    Trace.TraceError($"Download {item.requestUrl} failed: {ex.Message}");
                    try { File.Delete(path); } catch { }
                    transferSuccessEvent?.Invoke(false, 0, 1);
                }
            }
            return lastPath;
        }
    }
}
