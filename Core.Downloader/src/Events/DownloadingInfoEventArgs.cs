using System;

namespace Core.Downloader.Events
{
    public class DownloadingInfoEventArgs : EventArgs
    {
        public DownloadingInfoEventArgs(long currentSize, long totalSize)
        {
            CurrentSize = currentSize;
            TotalSize = totalSize;
        }

        public long CurrentSize { get; }

        /// <summary>
        /// -1 when the server sends no length.
        /// </summary>
        public long TotalSize { get; }

        public double CurrentProgressInPercent => TotalSize > 0 ? CurrentSize * 100.0 / TotalSize : 0;
    }
}
