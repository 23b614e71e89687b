/*
 * Declares the cleaning service: InitCleanService binds a device before any other call. The three
 * scans report through paired item and completion events rather than return values. The remaining
 * methods query the device, or remove one item and report whether that succeeded.
 */
using Project.AndroidData.Connect;
using Service.Clean.Model;
using System;
using System.Collections.Generic;

namespace Service.Clean
{
    public interface IClean
    {
        event Action<CacheModel> CleanLargeFilesEvent;
        event Action CleanLargeFilesCompleteEvent;
        event Action<CacheModel> CleanCacheFilesEvent;
        event Action CleanCacheFilesCompleteEvent;
        event Action<RuningAppModel> CleanRuningAppEvent;
        event Action CleanRuningAppCompleteEvent;
        void InitCleanService(AdbDevice connectModel);
        void ScanCacheFiles(string[] fileTypes);
        void ScanLargeFiles(long minsize);
        bool CleanRuningApp(string packageName);
        List<ApkModel> ScanApkFiles();
        List<RuningAppModel> GetRuningApp(List<RuningAppModel> runingAppModels);
        void ScanProcess();
        bool CleanCacheFile(string path);
    }
}
