using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.ViewModel.CommonControl.DataDisplayed;
using Module.Clean.Model;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Data;
using Service.Android.Device;
using Service.Clean;
using Service.Clean.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utilities.ThreadInvoke;

namespace Module.Clean.ViewModel
{
    /// <summary>
    /// Scans the connected phone through IClean and lists what it found by category (cache and junk files,
    /// installer files, running apps) with their sizes; the clean button hands the chosen categories to the
    /// cleaning page.
    /// </summary>
    public class DataDisplayViewModel : DataDisplayedViewModel
    {
        /// <summary>
        /// Extensions of the junk files looked for beside the apps' cache folders.
        /// </summary>
        private static readonly string[] JunkFileTypes = { "tmp", "log", "bak" };

        private readonly IClean _clean;

        public DataDisplayViewModel(IClean clean)
        {
            _clean = clean;
            DataDisplayedRegionName = "Clean_DataDisplayed";
            IsShowToPC = false;
            IsShowToTrash = true;
        }

        public override void OnNavigatedToNew(NavigationContext navigationContext)
        {
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            ResetProperty();
            var cache = new DataCategoryBase(DataCategory.App_Cache_File);
            var apk = new DataCategoryBase(DataCategory.App_Data);
            var running = new DataCategoryBase(DataCategory.App_Running);
            foreach (var category in new[] { cache, apk, running })
            {
                category.Parent = CategoryRoot;
                CategoryRoot.Child.Add(category);
                CategoryItems.Add(category);
            }

            string serialNumber = ((CleanModuleParameter)ModuleParameter).SerialNumber;
            FunctionInvoke.InvokeByThread(() =>
            {
                _clean.InitCleanService(AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(serialNumber));
                // Each category is filled as soon as its scan ends, so a scan that fails leaves the ones before it shown.
                var caches = new List<CacheModel>();
                Scan(h => _clean.CleanCacheFilesEvent += h, h => _clean.CleanCacheFilesEvent -= h,
                    h => _clean.CleanCacheFilesCompleteEvent += h, h => _clean.CleanCacheFilesCompleteEvent -= h,
                    caches, () => _clean.ScanCacheFiles(JunkFileTypes));
                FunctionInvoke.InvokeByMainThread(() => cache.Child.AddRange(caches.Select(c => new DataCacheFile
                {
                    FileName = System.IO.Path.GetFileName(c.Path), FileSize = c.Size, FileType = c.FileType, OriginalData = c, Parent = cache
                })));

                var apks = _clean.ScanApkFiles();
                FunctionInvoke.InvokeByMainThread(() => apk.Child.AddRange(apks.Select(a => new DataApk
                {
                    FileName = a.FileName, FileSize = a.FileSize, PackageName = a.PackageName, VersionString = a.Version, OriginalData = a, Parent = apk
                })));

                var processes = new List<RuningAppModel>();
                Scan(h => _clean.CleanRuningAppEvent += h, h => _clean.CleanRuningAppEvent -= h,
                    h => _clean.CleanRuningAppCompleteEvent += h, h => _clean.CleanRuningAppCompleteEvent -= h,
                    processes, _clean.ScanProcess);
                var apps = processes.Count > 0 ? _clean.GetRuningApp(processes) : processes;
                FunctionInvoke.InvokeByMainThread(() => running.Child.AddRange(apps.Select(a => new DataRuningApp
                {
                    AppName = a.AppName, FileName = a.AppName, FileSize = a.MemorySize, PackageName = a.PackageName, VersionString = a.AppVersion, OriginalData = a, Parent = running
                })));
                LoadDataFinished();
            }, "Clean_Scan", error => LoadDataFinished());
        }

        /// <summary>
        /// Runs one of IClean's event-driven scans to its end and gathers what it reported.
        /// </summary>
        private static void Scan<T>(Action<Action<T>> addFound, Action<Action<T>> removeFound, Action<Action> addComplete,
            Action<Action> removeComplete, List<T> found, Action start)
        {
            using (var done = new ManualResetEventSlim())
            {
                Action<T> onFound = item => { lock (found) found.Add(item); };
                Action onComplete = done.Set;
                addFound(onFound);
                addComplete(onComplete);
                try
                {
                    start();
                    done.Wait();
                }
                finally
                {
                    removeFound(onFound);
                    removeComplete(onComplete);
                }
            }
        }

        /// <summary>
        /// The clean button: the checked categories go to the cleaning page.
        /// </summary>
        public override void OnCommandToTrash()
        {
            var param = (CleanModuleParameter)ModuleParameter;
            param.SelectCleanData = CategoryItems.Where(c => c.IsChecked != false).ToList();
            param.CleanType = GetTrackingOfSelectCategory();
            RequestNavigate("Clean_MainView", NavigationName.CleaningView);
        }

        /// <summary>
        /// Cleaning offers no export to the computer.
        /// </summary>
        public override void OnCommandToPC()
        {
        }

        /// <summary>
        /// Cleaning offers no copy to a device.
        /// </summary>
        public override void OnCommandToDevice()
        {
        }

        public override void OnGoBackEvent()
        {
            RequestNavigate("Clean_MainView", NavigationName.AndroidConnedView);
        }
    }
}
