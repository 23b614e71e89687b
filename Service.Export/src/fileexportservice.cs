/*
 * Downloads a list of files into one folder in parallel tasks, reporting combined progress and
 * recording each file's success or failure in the shared result manager. Export queues one task
 * per file on a SemaphoreTool. Each task sanitizes the name, refuses targets outside the folder,
 * claims a free path, and runs a Downloader whose progress deltas feed one shared total. Running
 * downloaders are kept in _downloadTasks so the SkipThread overloads can stop them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Downloader.Business;
using static Project.Events.TransferProgressEvent;
using Service.Export.Model;
using Utilities.FileOperation;
using Utilities.ThreadOperation;




namespace Service.Export
{
    public class FileExportService: Interface.IFileExportService, Interface.IThreadControl
    {
        private SemaphoreTool _semaphoreTool;
        public event TransferProgressValueHandle ProgressValueEvent;
        public bool Export(List<EFileModel> fileDatas,string saveDir)
        {
            var totalCount = fileDatas.Count;
            // Created anew on each Export call, so SkipThread acts on the latest batch.
            _semaphoreTool = new SemaphoreTool(fileDatas.Count, 6);
            // Shared across tasks and guarded by downloadLocker; it sums each file's percentage,
            // so overall progress is this total divided by the file count, e.g. 4 files with one
            // at 50 percent report 12.5.
            var totalCurrentProgress = 0.0;
            var downloadLocker = new object();
            foreach (var f in fileDatas)
            {
                _semaphoreTool.InvokeByTask(p =>
                      {
                          var fileModel = p as EFileModel;
                          string target = Path.Combine(saveDir, ToFileName(fileModel.FileName));
                          // Rejects names that resolve elsewhere; e.g. .. points at the parent of
                          // saveDir and an empty name at saveDir itself, and both count as failed
                          // downloads.
                          if (!IsDirectChild(saveDir, target))
                          {
                              RecordResult(fileModel, false);
                              return;
                          }
                          string path;
                          // Path selection is serialized so concurrent tasks do not interleave
                          // calls to GetAvailableFilePath.
                          lock (downloadLocker)
                          {
                              path = FileTool.GetAvailableFilePath(target);
                          }
                          var dProgress = 0.0;
                          var lastProgress = 0.0;
                          var d = new Core.Downloader.Business.Downloader();
                          lock (_downloadTasks)
                          {
                              _downloadTasks.Add(d);
                          }
                          d.DownloadingCallback += (s, args) =>
                          {
                              lock (downloadLocker)
                              {
                                  // The downloader reports a cumulative percentage per file, so
                                  // only the increase since its last report is added to the shared
                                  // total.
                                  dProgress = args.CurrentProgressInPercent - lastProgress;
                                  lastProgress = args.CurrentProgressInPercent;
                                  totalCurrentProgress += dProgress;
                              }
                              ProgressValueEvent?.Invoke(fileModel.FileName, totalCurrentProgress / totalCount);
                          };
                          bool ret = d.Download(fileModel.DownloadUrl, path);
                          lock (_downloadTasks)
                          {
                              _downloadTasks.Remove(d);
                          }
                          RecordResult(fileModel, ret);
                      },f);
            }

            // True is returned whatever happened to individual files, whose outcomes go only to
            // RecordResult; an empty list queues nothing and also returns true.
            return true;
        }
        private List<Core.Downloader.Business.Downloader> _downloadTasks=new List<Core.Downloader.Business.Downloader>();

        private static string ToFileName(string name)
        {
            if (name == null)
            {
                return null;
            }
            return string.Join("_", name.Split(Path.GetInvalidFileNameChars()));
        }

        /// <summary>
        /// Both paths are made absolute and their trailing separators trimmed before the target's
        /// parent folder is compared with dir, ignoring case; an empty dir means the current
        /// folder.
        /// </summary>
        private static bool IsDirectChild(string dir, string path)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir).TrimEnd(separators);
            string parent = Path.GetDirectoryName(Path.GetFullPath(path));
            return parent != null && string.Equals(parent.TrimEnd(separators), baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 记录结果集
        /// </summary>
        /// <param name="f"></param>
        /// <param name="ret"></param>
        private void RecordResult(EFileModel f, bool ret)
        {
            if (ret)
            {
                Utilities.AppTool.ResultDataManager.Instance.AddSuccessCount();
            }
            else
            {
                Utilities.AppTool.ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Export, Utilities.AppTool.EnumTransferResult.DOWNLOAD_FAIL, f.FileName);
            }
        }

        public void SkipThread()
        {
            _semaphoreTool?.SkipThread();
            List<Core.Downloader.Business.Downloader> tasks;
            lock (_downloadTasks)
            {
                // The list is copied under the lock and the downloaders are stopped outside it, so
                // the Stop calls do not hold the lock that finishing tasks need to remove
                // themselves.
                tasks = new List<Core.Downloader.Business.Downloader>(_downloadTasks);
            }
            tasks.ForEach(d=> { d.Stop(); });
        }

        public void SkipThread(Func<bool> callBack)
        {
            SkipThread(null, callBack);
        }

        /// <summary>
        /// Skips when the handle was already answered with skip, or when the callback answers true.
        /// </summary>
        public void SkipThread(ThreadHandle handleModel, Func<bool> callBack = null)
        {
            // Without a handled handle the callback decides, and a missing callback counts as no
            // skip.
            if (handleModel != null && handleModel.IsHandled ? handleModel.IsSkip : callBack?.Invoke() == true)
            {
                SkipThread();
            }
        }

        public void SkipThreadWithoutRequest()
        {
            SkipThread();
        }

        
    }
}
