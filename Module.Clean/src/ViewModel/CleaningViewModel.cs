/*
 * Runs the clean itself. On arrival it subscribes to device disconnects, sets up the progress page
 * and starts StartTransfer on a worker thread. StartTransfer goes through every selected item,
 * asks IClean to remove it and updates the progress. It then stores the size, total and success
 * flag in the shared CleanModuleParameter, which CleanCompleteViewModel reads. The completion
 * callback switches to the main thread, commits the device record after a successful run and opens
 * the complete page.
 */
using Module.Base.Model.DataDisplayed;
using Module.Base.View.Animation;
using Module.Base.ViewModel.Transmisstion;
using Project.AndroidData.Connect;
using Service.Android.Connection;
using Service.Clean;
using Service.Clean.Model;
using Module.Clean.Model;
using Prism.Regions;
using Project.Enums.Control;
using Utilities.ThreadInvoke;
using System.Diagnostics;
using Utilities.AppTool;
using Core.Tracing.Enum;
using Utilities.Extensions;
using Module.Base.Utilities;

namespace Module.Clean.ViewModel
{
    public class CleaningViewModel : TransmissionBaseViewModel
    {
        IClean _IClean;
        /// <summary>
        /// The disconnect handler sets this flag, and the loops check it between items so they can
        /// stop early.
        /// </summary>
        bool disconnect = false;

        public CleaningViewModel(IClean clean)
        {
            _IClean = clean;
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Cleared before subscribing, so a disconnect from an earlier visit cannot stop this
            // run.
            disconnect = false;
            // Each visit adds this handler once, and OnNavigatedFrom removes it again.
            AndroidConnect.Instance.DeviceDisconnectedEvent += Instance_DeviceDisconnectedEvent;
            InitUI();
            //开始转移
            FunctionInvoke.InvokeByThread(() =>
            {
                StartTransfer();
            }, "Clean_Cleaning", (string errorEvent) =>
            {
                //转移异常
                this.ModuleParameter.IsTransferSuccess = false;
            }, (result) =>
            {
                // Navigation happens on the main thread; only when IsTransferSuccess is true is
                // the device committed before the complete page opens.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    if (this.ModuleParameter.IsTransferSuccess)
                    {
                        var SerialNumber = ((CleanModuleParameter)this.ModuleParameter).SerialNumber;
                        var DeviceName = ((CleanModuleParameter)this.ModuleParameter).DeviceName;
                        CommitDevice(PageType.OneKeyCleanSuccess, SerialNumber, DeviceName);
                    }

                    RequestNavigate("Clean_MainView", Project.Enums.Control.NavigationName.CleanCompleteView);
                });
            });
        }

        private void Instance_DeviceDisconnectedEvent(AdbDevice obj)
        {
            // Only the device being cleaned counts; a different phone disconnecting is ignored.
            if (obj.SerialNumber == ((CleanModuleParameter)this.ModuleParameter).SerialNumber)
            {
                disconnect = true;
            }
        }

        private void InitUI()
        {
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            TransmissionTitle = GetResourceValue("Clean_Cleaning_Title");
            TransmissionTip = GetResourceValue("Clean_Cleaning_Tip");
            TransmissionProgressTip = GetResourceValue("Clean_Cleaning_Progress").Format(0);
            TransmissionWarning = GetResourceValue("SDCardRecvoer_Transmission_Warning");
            TransmissionAnimation = new AnimationCleanView();
        }

        public override void StartTransfer()
        {
            TransmissionProgress = 0;
            double totalCount = 0, completedCount = 0;
            long SuccessSize = 0;
            // Clears the counts from any earlier run, because the complete page reads SuccessCount
            // from this shared instance.
            ResultDataManager.ClearRecord();
            IsWaittingAnimation = false;

            // The first pass counts the checked items so progress can be shown as a percentage;
            // for example, 3 of 8 done gives 37.5, shown as 37.50.
            foreach (DataCategoryBase category in ((CleanModuleParameter)this.ModuleParameter).SelectCleanData)
            {
                totalCount += category.GetCheckedCount();
            }

            foreach (DataCategoryBase category in ((CleanModuleParameter)this.ModuleParameter).SelectCleanData)
            {
                // The flag is checked before each category and before each item; items handled
                // before the stop remain counted.
                if (disconnect)
                {
                    break;
                }
                foreach (object dataModel in category.GetSelectedItem())
                {
                    if (disconnect)
                    {
                        break;
                    }

                    // Cache files and APKs are both removed through CleanCacheFile by path, while
                    // running apps go through CleanRuningApp by package name and add their memory
                    // size. Items of any other type are skipped and do not advance progress.
                    if (dataModel is CacheModel cache)
                    {
                        string CachePath = cache.Path;
                        if (_IClean.CleanCacheFile(CachePath))
                        {
                            ResultDataManager.Instance.AddSuccessCount(1);
                            SuccessSize += cache.Size;
                        }
                        // An item counts as completed whether or not its clean succeeded, so
                        // progress can reach 100 even when every item fails.
                        completedCount++;
                        this.TransmissionProgress = completedCount / totalCount * 100;
                        this.TransmissionProgressTip = GetResourceValue("Clean_Cleaning_Progress").Format(TransmissionProgress.ToString("0.00"));
                    }
                    else if (dataModel is RuningAppModel runningApp)
                    {
                        string PackageName = runningApp.PackageName;
                        if (_IClean.CleanRuningApp(PackageName))
                        {
                            ResultDataManager.Instance.AddSuccessCount(1);
                            SuccessSize += runningApp.MemorySize;
                        }
                        completedCount++;
                        this.TransmissionProgress = completedCount / totalCount * 100;
                        this.TransmissionProgressTip = GetResourceValue("Clean_Cleaning_Progress").Format(TransmissionProgress.ToString("0.00"));
                    }
                    else if (dataModel is ApkModel apkData)
                    {
                        string CachePath = apkData.Path;
                        if (_IClean.CleanCacheFile(CachePath))
                        {
                            ResultDataManager.Instance.AddSuccessCount(1);
                            SuccessSize += apkData.FileSize;
                        }
                        completedCount++;
                        this.TransmissionProgress = completedCount / totalCount * 100;
                        this.TransmissionProgressTip = GetResourceValue("Clean_Cleaning_Progress").Format(TransmissionProgress.ToString("0.00"));
                    }

                }
            }
            // Storage figures are refreshed after the loop, including when it stopped early
            // because of a disconnect.
            AndroidConnect.Instance.RefreshStorage(((CleanModuleParameter)this.ModuleParameter).SerialNumber);
            ((CleanModuleParameter)this.ModuleParameter).SuccessSize = SuccessSize;
            ((CleanModuleParameter)this.ModuleParameter).TotalCount = (int)totalCount;
            ((CleanModuleParameter)ModuleParameter).IsTransferSuccess = ResultDataManager.Instance.SuccessCount != 0;
            Trace.TraceInformation($"Clean Cache Result : {ResultDataManager.Instance.SuccessCount != 0}" );
        }
        public override void OnCommandStop()
        {
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            // Removes the handler that OnNavigatedTo added.
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Instance_DeviceDisconnectedEvent;
        }
    }
}
