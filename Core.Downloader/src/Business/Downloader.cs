using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Core.Downloader.Events;

namespace Core.Downloader.Business
{
    /// <summary>
    /// Downloads one address to a file and reports each received block through DownloadingCallback.
    /// </summary>
    public class Downloader
    {
        public event EventHandler<DownloadingInfoEventArgs> DownloadingCallback;

        private volatile bool _stop;

        /// <summary>
        /// Blocks until the file is written; false when the request fails, is stopped, or ends short.
        /// </summary>
        public bool Download(string url, string savePath)
        {
            _stop = false;
            try
            {
                var directory = Path.GetDirectoryName(Path.GetFullPath(savePath));
                Directory.CreateDirectory(directory);
                using (var response = WebRequest.Create(url).GetResponse())
                using (var input = response.GetResponseStream())
                {
                    long total = response.ContentLength;
                    long current = 0;
                    using (var output = File.Create(savePath))
                    {
                        var buffer = new byte[81920];
                        int read;
                        while (!_stop && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            current += read;
                            DownloadingCallback?.Invoke(this, new DownloadingInfoEventArgs(current, total));
                        }
                    }

                    if (_stop || (total > 0 && current != total))
                    {
                        File.Delete(savePath);
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                Trace.TraceWarning("Download <" + url + "> failed: " + e.Message);
                return false;
            }
        }

        public void Stop()
        {
            _stop = true;
        }
    }
}
