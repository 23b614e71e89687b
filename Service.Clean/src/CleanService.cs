/*
 * Scans an Android device for cache files, large files and running processes, and can stop a
 * process or delete a cache file. Each scan passes every item its scanner reports to a service
 * event as a service-level model, then raises a matching completion event. InitCleanService must
 * run first: it stores the device and builds the two clearers that the scan, query and clean
 * methods use. GetRuningApp and ScanApkFiles instead ask the device over HTTP and parse the bytes
 * it returns.
 */
using Core.Trash.Clear;
using Core.Trash.Clear.Models;
using Project.AndroidData.Connect;
using Service.Clean.Model;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace Service.Clean
{
    public class CleanService : IClean
    {
        /// <summary>
        /// Null until InitCleanService runs, so the scan and query methods throw a
        /// NullReferenceException if called before it.
        /// </summary>
        private AdbDevice connectModel;

        /// <summary>
        /// Raised once for each file the large-file scanner reports; CleanLargeFilesCompleteEvent
        /// follows when that scan finishes. The cache and running-app pairs below work the same
        /// way.
        /// </summary>
        public event Action<Model.CacheModel> CleanLargeFilesEvent;
        public event Action CleanLargeFilesCompleteEvent;
        public event Action<Model.CacheModel> CleanCacheFilesEvent;
        public event Action CleanCacheFilesCompleteEvent;
        public event Action<Model.RuningAppModel> CleanRuningAppEvent;
        public event Action CleanRuningAppCompleteEvent;


        /// <summary>
        /// Both are built per device in InitCleanService: the cache clearer from the device IP, the
        /// process clearer from its serial number.
        /// </summary>
        private ClearCache _ClearCache;
        private ClearProcess _ClearProcess;

        public CleanService()
        {

        }

        /// <summary>
        /// Calling this again replaces the device and both clearers, so the service then works on
        /// the new device.
        /// </summary>
        public void InitCleanService(AdbDevice connectModel)
        {
            this.connectModel = connectModel;
            _ClearCache = new ClearCache(connectModel.IP);
            _ClearProcess = new ClearProcess(connectModel.SerialNumber);
        }

        /// <summary>
        /// Each call builds and subscribes a new scanner, so results arrive through
        /// CleanCacheFilesEvent and not through a return value. It connects through CleanSocketIP,
        /// not the IP the clearers use.
        /// </summary>
        public void ScanCacheFiles(string[] fileTypes)
        {
            ScanTrash scanTrash = new ScanTrash(connectModel.CleanSocketIP, fileTypes);
            scanTrash.ScanProgress += ScanTrash_ScanProgress; ;
            scanTrash.ScanComplete += ScanTrash_ScanComplete;
            scanTrash.StartScan();
            Trace.TraceInformation("Start Scan Files");
        }

        /// <summary>
        /// minsize is passed unchanged to the scanner as its threshold; results arrive through
        /// CleanLargeFilesEvent.
        /// </summary>
        public void ScanLargeFiles(long minsize)
        {
            Core.Trash.Clear.ScanBigFile scanBigFile = new ScanBigFile(connectModel.CleanSocketIP, minsize);
            scanBigFile.ScanProgress += ScanBigFile_ScanProgress;
            scanBigFile.ScanComplete += ScanBigFile_ScanComplete;
            scanBigFile.StartScan();
            Trace.TraceInformation("Start Scan Large Files");
        }

        /// <summary>
        /// Finds processes by the device serial number. Each reported model carries only the
        /// package and memory size; GetRuningApp can fill in the name and version later.
        /// </summary>
        public void ScanProcess()
        {
            Core.Trash.Clear.ScanProcess scanProcess = new Core.Trash.Clear.ScanProcess(connectModel.SerialNumber);
            scanProcess.ScanProgress += ScanProcess_ScanProgress;
            scanProcess.ScanComplete += ScanProcess_ScanComplete;
            scanProcess.StartScan();
            Trace.TraceInformation("Start Scan RuningApp");
        }

        private void ScanProcess_ScanComplete()
        {
            Trace.TraceInformation("Scan RuningApp Success");
            CleanRuningAppCompleteEvent?.Invoke();
        }

        /// <summary>
        /// Rss arrives as a string and is scaled by 1024, so "2048" gives 2,097,152. long.Parse
        /// throws inside this callback if Rss is not numeric.
        /// </summary>
        private void ScanProcess_ScanProgress(ProcessModel obj)
        {
            CleanRuningAppEvent?.Invoke(new Model.RuningAppModel
            {
                PackageName = obj.PackageName,
                MemorySize = long.Parse(obj.Rss) * 1024
            });
        }

        private void ScanBigFile_ScanComplete()
        {
            Trace.TraceInformation("Scan Large Files Success");
            CleanLargeFilesCompleteEvent?.Invoke();
        }

        /// <summary>
        /// Copies the scanner's TrashModel into a CacheModel; the cache-file handler below maps it
        /// the same way.
        /// </summary>
        private void ScanBigFile_ScanProgress(TrashModel obj)
        {
            CleanLargeFilesEvent?.Invoke(new Model.CacheModel
            {
                Path = obj.path,
                Size = obj.size,
                FileType = obj.fileType
            });
        }

        private void ScanTrash_ScanComplete()
        {
            Trace.TraceInformation("Scan Cache Success");
            CleanCacheFilesCompleteEvent?.Invoke();
        }

        private void ScanTrash_ScanProgress(TrashModel obj)
        {
            CleanCacheFilesEvent?.Invoke(new Model.CacheModel
            {
                Path = obj.path,
                Size = obj.size,
                FileType = obj.fileType,
            });
        }


        /// <summary>
        /// Sends the package names as a JSON POST and parses the reply. It copies AName and
        /// AVersion onto each matching model, changing the caller's objects in place. It returns a
        /// new list holding only models whose AppName is set: with three packages of which the
        /// device knows two, two come back.
        /// </summary>
        public List<RuningAppModel> GetRuningApp(List<RuningAppModel> runingAppModels)
        {
            var packageNames = new List<string>();
            foreach (var item in runingAppModels)
            {
                packageNames.Add(item.PackageName);
            }
            var data = new Core.AndroidSupport.Communicate.Backup.HttpBackup(connectModel.IP).RequestHttpByteData(
           string.Format(Core.AndroidSupport.Utility.AdHttpRequestURLManager.getInstance().requestBackupAppURL, connectModel.IP),
           600000, "POST",
           Core.Json.JsonConvert.SerializeObject(packageNames));

            var parserModel = SELLEVEXDevice.Parser.ParseFrom(data);
            foreach (var model in runingAppModels)
            {
                // With duplicate package entries in the reply, the first one wins.
                var info = parserModel.App.FirstOrDefault(i => i.APackageName == model.PackageName);
                if (info != null)
                {
                    model.AppName = info.AName;
                    model.AppVersion = info.AVersion;
                }
            }
            runingAppModels = runingAppModels.Where(i => i.AppName != null).ToList();
            // Logs only whether any app was matched, not how many.
            Trace.TraceInformation($"RuningApp Convert Packages Result : {runingAppModels.Count > 0}");
            return runingAppModels;
        }

        /// <summary>
        /// Asks the device for its APK category and maps each parsed entry field for field into an
        /// ApkModel, keeping the parser's order.
        /// </summary>
        public List<ApkModel> ScanApkFiles()
        {
            List<ApkModel> apkModels = new List<ApkModel>();
            var arrays = new Core.AndroidSupport.Communicate.Backup.HttpBackup(connectModel.IP).Query(Project.Enums.Data.DataCategory.Apk);
            var parserModel = SELLEVEXDevice.Parser.ParseFrom(arrays);
            foreach (var item in parserModel.Apk)
            {
                apkModels.Add(new ApkModel()
                {
                    Path = item.DFilePath,
                    PackageName = item.DPackageName,
                    FileSize = item.DFileSize,
                    FileName = item.DName,
                    CreateTime = item.DCreateTime,
                    Version = item.DVersion
                });
            }
            return apkModels;
        }

        public bool CleanRuningApp(string packageName)
        {
            // One fixed package is never stopped: it returns false without reaching the process
            // clearer.
            if (packageName == "com.calrivio.droidkit")
                return false;
            return _ClearProcess.StartClear(packageName);
        }

        /// <summary>
        /// Passes the path to the cache clearer built from the device IP and returns its success
        /// flag.
        /// </summary>
        public bool CleanCacheFile(string path)
        {
            return _ClearCache.StartClear(path);
        }
    }
}
