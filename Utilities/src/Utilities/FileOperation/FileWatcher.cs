/*
 * Wraps a FileSystemWatcher and reports its created, changed, deleted, renamed and error
 * notifications through the single EventChanged event, each tagged with a WatchChangeType.
 * WatchStart with arguments disposes any previous watcher and builds a new one. After that,
 * WatchStop and the parameterless WatchStart toggle event raising on it. The finalizer disposes
 * the watcher if one is still held. Since no SynchronizingObject is set, handlers run on the
 * watcher's background threads.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Utilities.FileOperation
{
    public class FileWatcher
    {

        #region 文件监控
        /// <summary>
        /// Arguments are the watcher as sender, the raw event args (FileSystemEventArgs,
        /// RenamedEventArgs or ErrorEventArgs) and the change kind; on a failed WatchStart, sender
        /// and args are null.
        /// </summary>
        public event Action<object, EventArgs, WatchChangeType> EventChanged;



        public void WatchStart()
        {
            // Resumes events on the existing watcher; with none created yet, nothing happens.
            if (watcher != null)
            {
                watcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// 开始监控
        /// </summary>
        /// <param name="folderPath"></param>监控文件夹
        /// <param name="fileType"></param>监控文件类型
        /// <param name="notifyFilters"></param>监控改变类型
        /// <returns></returns>
        public bool WatchStart(string folderPath, string fileType, bool isEnabledEventRaising, bool isIncludeChildeFolder, NotifyFilters notifyFilters)
        {
            bool ret = false;
            try
            {
                // The old watcher is unhooked before disposal, so a stale instance raises nothing
                // into EventChanged.
                if (this.watcher != null)
                {
                    this.watcher.Created -= Watcher_Created;
                    this.watcher.Changed -= Watcher_Changed;
                    this.watcher.Deleted -= Watcher_Deleted;
                    this.watcher.Renamed -= Watcher_Renamed;
                    this.watcher.Error -= Watcher_Error;
                    this.watcher.EnableRaisingEvents = false;
                    this.watcher.Dispose();
                    this.watcher = null;
                }
                this.watcher = new FileSystemWatcher();
                // Between BeginInit and EndInit, enabling events before Path is assigned is
                // deferred rather than rejected; raising starts at EndInit when
                // isEnabledEventRaising is true.
                this.watcher.BeginInit();
                // An empty fileType keeps the watcher's default filter, which matches all files.
                if (!string.IsNullOrEmpty(fileType))
                {
                    this.watcher.Filter = fileType;
                }
                this.watcher.IncludeSubdirectories = isIncludeChildeFolder;
                this.watcher.EnableRaisingEvents = isEnabledEventRaising;
                this.watcher.NotifyFilter = notifyFilters;
                // A folder that does not exist makes the Path setter throw ArgumentException,
                // which is handled below.
                this.watcher.Path = folderPath;

                this.watcher.Created += new FileSystemEventHandler(Watcher_Created);
                this.watcher.Changed += new FileSystemEventHandler(Watcher_Changed);
                this.watcher.Deleted += new FileSystemEventHandler(Watcher_Deleted);
                this.watcher.Error += new ErrorEventHandler(Watcher_Error);
                this.watcher.Renamed += new RenamedEventHandler(Watcher_Renamed);
                this.watcher.EndInit();
                ret = true;
            }
            catch (Exception ex)
            {
                // The failure is traced and reported to subscribers as Error with null sender and
                // args, and the method returns false.
                Trace.TraceError("File watch error: " + ex.Message);
                this.EventChanged?.Invoke(null, null, WatchChangeType.Error);
            }
            return ret;
        }

        private void Watcher_Renamed(object sender, RenamedEventArgs e)
        {
            EventChanged?.Invoke(sender, e, WatchChangeType.Rename);

        }

        private void Watcher_Error(object sender, ErrorEventArgs e)
        {
            EventChanged?.Invoke(sender, e, WatchChangeType.Error);
        }

        private void Watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            EventChanged?.Invoke(sender, e, WatchChangeType.Deleted);
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            EventChanged?.Invoke(sender, e, WatchChangeType.Changed);
        }

        private void Watcher_Created(object sender, FileSystemEventArgs e)
        {
            EventChanged?.Invoke(sender, e, WatchChangeType.Created);
        }
        #endregion

        #region watch file
        /// <summary>
        /// 监控文件
        /// </summary>
        #region 变量
        private FileSystemWatcher watcher;
        #endregion


        #region 方法
        /// <summary>
        /// 停止监控
        /// </summary>
        public void WatchStop()
        {
            // Requires a prior WatchStart with arguments; before that, watcher is null and this
            // line throws NullReferenceException.
            this.watcher.EnableRaisingEvents = false;
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~FileWatcher()
        {
            // Disposes the watcher when this object is finalized, if one is still held.
            if (this.watcher != null)
            {
                this.watcher.Dispose();
                this.watcher = null;
            }
        }
        #endregion
        #endregion
    }
}
