/*
 * Drives the ROM selection page of the reinstall flow. It shows the device's system, model, region
 * and storage, loads the ROMs listed for the device's model and region on a worker thread, and
 * builds one RomViewModel per ROM. Each item is wired to handlers here, and a single
 * _isDownloading flag shared through them allows one download at a time, disables Home while it
 * runs and asks before leaving. Selecting an item compares its OS version with the device's to
 * pick Upgrade or Reinstall. Next, once the selected ROM's archive exists, stores its path in the
 * module parameter and navigates to the guide page.
 */
using CommonServiceLocator;
using Core.Samsung.Interface;
using Core.Samsung.Model;
using Core.Samsung.Service;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Reinstall.Model;
using Prism.Commands;
using Prism.Regions;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Service.Android;
using Service.Android.Connection;
using Service.Android.Rom.Model;
using Service.DllResSvrLibrary;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Utilities;
using Utilities.AppTool;
using Utilities.Exceptions;
using Utilities.Extensions;
using Utilities.FileOperation;
using Utilities.ThreadInvoke;
using Utilities.UnitConversion;
using Utilities.Win32;
using Utilities.ZIP_7z;

namespace Module.Reinstall.ViewModel
{
    public class RomManagerViewModel : Base.ViewModel.Module.ModuleBase
    {
        ISamsungService _samsungService;
        private DowngradeService _downgradeService;

        private bool _isDownloading;
        /// <summary>
        /// Device OS version as reported, kept for JudgeInstallCategory to compare against each
        /// ROM's version.
        /// </summary>
        private string _androidVersion;
        public ObservableCollection<RomViewModel> RomViewModels { get; } = new ObservableCollection<RomViewModel>();

        private bool _isShowRefresh;
        public bool IsShowRefresh
        {
            get { return _isShowRefresh; }
            set
            {
                SetProperty(ref _isShowRefresh, value);
            }
        }

        private bool _noDataAnimation;

        public bool NoDataAnimation
        {
            get { return _noDataAnimation; }
            set { SetProperty(ref _noDataAnimation, value); }
        }

        private bool _isShowProgress;

        public bool IsShowProgress
        {
            get { return _isShowProgress; }
            set
            {
                SetProperty(ref _isShowProgress, value);
            }
        }        
        private string _system;

        public string System
        {
            get { return _system; }
            set { SetProperty(ref _system, value); }
        }

        private string _model;

        public string Model
        {
            get { return _model; }
            set { SetProperty(ref _model, value); }
        }

        private string _area;

        public string Area
        {
            get { return _area; }
            set { SetProperty(ref _area, value); }
        }

        private string _availableStorage;

        public string AvailableStorage
        {
            get { return _availableStorage; }
            set { SetProperty(ref _availableStorage, value); }
        }

        private string _deviceName;

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                SetProperty(ref _deviceName, value);
            }
        }

        private void InitDeviceInfo()
        {
            // A connected AdbDevice is used when present; otherwise one is built from the stored
            // Samsung device info, so the header shows the same fields either way.
            AdbDevice device = (ModuleParameter as ReinstallModuleParameter).adbDevice;
            Core.Samsung.Model.DeviceInfo deviceInfo = (ModuleParameter as ReinstallModuleParameter).deviceInfo;
            if(device == null)
            {
                device = new AdbDevice();
                device.DeviceInfo = new Project.AndroidData.Connect.DeviceInfo();
                device.DeviceInfo.deviceName = deviceInfo.DeviceName;
                device.DeviceInfo.androidVersion = deviceInfo.PDAVersion;
                device.DeviceInfo.deviceModel = deviceInfo.Model;
            }

            if(device != null)
            {
                DeviceName = device.DeviceInfo.deviceName;
                _androidVersion = device.DeviceInfo?.androidVersion;
                System = GetResourceValue("Reinstall_Device_System_Version").Format(device.DeviceInfo?.androidVersion);
                Model = GetResourceValue("Reinstall_Device_Model").Format(device.DeviceInfo?.deviceModel);
                // The region is not known yet and shows as a placeholder until LoadRomList fills
                // it in.
                Area = GetResourceValue("Reinstall_Device_Area").Format("--");
                // Only an entry whose storage kind is exactly SDCARD sets the free-space text;
                // without one the previous value stays.
                var sdcard = device.DeviceInfo.storageDataList?.FirstOrDefault(p => p.storageKind == "SDCARD");
                if (sdcard != null) AvailableStorage = GetResourceValue("Reinstall_Device_Available_Storage").Format(sdcard.available.GetFileSizeString(2));
            }
        }
 
        private bool _nextEnabled;

        public bool NextEnabled
        {
            get { return _nextEnabled; }
            set { SetProperty(ref _nextEnabled, value); }
        }

        public RomManagerViewModel(ISamsungService samsungService)
        {
            _downgradeService = new DowngradeService();
            _samsungService = samsungService;
            NextCommand = new DelegateCommand(OnNext);
            RefreshCommand = new DelegateCommand(OnRefresh);
        }

        private string _nextText;

        public string NextText
        {
            get { return _nextText; }
            set { SetProperty(ref _nextText, value); }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            ModuleParameter.SubmitAction(EventAction.PP_0050_P_433);
            NextText = GetResourceValue("Reinstall_RomList_Next");          
            NextEnabled = false;

            // Device labels are set before the list is cleared and reloaded in the background, and
            // Next stays disabled until a downloaded item is selected.
            InitDeviceInfo();
            RomViewModels.Clear();
            FunctionInvoke.InvokeByThread(() =>
            {
                LoadRomList();
            }, "Load_Rom_Data");
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            // With no download running the page goes straight back; during a download the user
            // must confirm, and only then is the service stopped and the flag cleared.
            if (!_isDownloading)
            {
                OnBack(NavigationName.UI_0010_D_042.ToString());
                ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
                return;
            }
            if (OpenConfirmationWindow(GetResourceValue("Reinstall_RomList_BackConfirm_When_Downloading"), ConfirmWindowButtonType.OKCancel))
            {
                _samsungService?.Stop();
                _isDownloading = false;
                ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
                OnBack(NavigationName.UI_0010_D_042.ToString());
            }
        }

        private void OnRefresh()
        {
            RomViewModels.Clear();
            FunctionInvoke.InvokeByThread(() =>
            {
                LoadRomList();
            }, "Load_Rom_Data");
        }

        private void LoadRomList()
        {
            // Runs on a worker thread; the busy animation shows while the device and catalogue are
            // queried, and IsShowRefresh offers a retry on each failure path.
            NoDataAnimation = true;
            IsShowRefresh = false;

            SamRomModel model = null;
            // With a device connected, its ROM details are read by serial number; a failed read
            // ends the load and shows the refresh button.
            if (AndroidConnect.Instance.IsHasDevice)
            {
                model     = new GetRomInfo((ModuleParameter as ReinstallModuleParameter).SerialNumber).GetSamsungRomModel();
                if (model == null)
                {
                    IsShowRefresh = true;
                    NoDataAnimation = false;
                    return;
                }          
            }

            List<RomInfo> list = null;
            var localInfo = (ModuleParameter as ReinstallModuleParameter).deviceInfo;
            // Stored device info takes priority for the catalogue query, so its model and region
            // are used even when a device is connected.
            if((ModuleParameter as ReinstallModuleParameter).deviceInfo != null)
            {
                list = _downgradeService.GetRomInfos(localInfo.Model, localInfo.Region);
            }
            else
            {
                list = _downgradeService.GetRomInfos(model.Model, model.Region);
            }
            NoDataAnimation = false;
            // An empty or missing catalogue ends the load with the refresh button shown and no
            // items.
            if (list == null || !list.Any())
            {
                IsShowRefresh = true;
                return;
            }

            // Without a connected device, the model used for matching is built from the stored
            // device info.
            if(model == null && localInfo != null)
            {
                model             = new SamRomModel();
                model.Region      = localInfo.Region;
                model.CSCVersion  = localInfo.CSCVersion;
                model.Model       = localInfo.Model;
                model.MODEMVersion= localInfo.MODEMVersion;
                model.PDAVersion  = localInfo.PDAVersion;
            }

            // When the region is unknown the first catalogue entry's region is assumed, and that
            // also decides PdacodeMatched below.
            if (String.IsNullOrEmpty(model.Region))
            {
                model.Region = list.First().Region;
            }

            Area = GetResourceValue("Reinstall_Device_Area").Format(model.Region);
            foreach (var item in list)
            {
                // PdacodeMatched marks each ROM whose PDA code and region both equal the device's,
                // ignoring case.
                RomViewModel rom = new RomViewModel(_samsungService)
                {
                    Version = item.OSVersion.ToString(),
                    Name = item.PhoneName,
                    Region = item.Region,
                    Size = "--",
                    PDACode = item.PDA,
                    PdacodeMatched = item.PDA.EqualsIgnoreCase(model.PDAVersion) && item.Region.EqualsIgnoreCase(model.Region),
                    SamsungRomModel = item
                };
                rom.DeleteRomEvent += Model_DeleteRomEvent;
                rom.UpdateItemEvent += Model_UpdateItemEvent;
                rom.DownloadEvent += Model_DownloadEvent;
                rom.SelectItemChangedEvent += Model_SelectItemChangedEvent;
                rom.MoreThanOneDownloadAlertEvent += Model_MoreThanOneDownloadAlertEvent;
                rom.IsConfirmStopEvent += Model_IsConfirmStopEvent;
                // Every item reads this same manager flag, which is what limits downloads to one
                // across the list.
                rom.IsDownloadingEvent += () => 
                {
                    return _isDownloading;
                };
                // Runs before the item is added to RomViewModels, so an UpdateItemEvent raised
                // here sees the collection without this item.
                rom.CheckRomExists();
                // Collection changes that the UI observes are made on the main thread rather than
                // on this worker.
                FunctionInvoke.InvokeByMainThread(() => 
                {
                    RomViewModels.Add(rom);
                });
            }

            // After all items are queued, the first one is selected, which raises
            // SelectItemChangedEvent and sets the button text; Next is enabled only if that ROM is
            // already downloaded.
            FunctionInvoke.InvokeByMainThread(()=> 
            {
                RomViewModel first = RomViewModels.FirstOrDefault();
                if (first == null)
                    return;
                first.IsSelected = true;
                NextEnabled      = first.IsDownloaded;
            });         
        }

        private List<RomInfo> FitleLowerVersionRom(SamRomModel samRomModel, List<RomInfo> list)
        {
            List<RomInfo> tmpList = new List<RomInfo>();
            list = list.Where(i => i.Region == samRomModel.Region).ToList();
            string deviceVerstr = (ModuleParameter as ReinstallModuleParameter).adbDevice.DeviceInfo.androidVersion;

            Version deviceVersion;
            if (!Version.TryParse(deviceVerstr, out deviceVersion))
            {
                Trace.TraceInformation("Android device version invalid:" + deviceVerstr);
            }
      
            list.ForEach(i => 
            {
                var version = i.OSVersion;
                if (version != null && deviceVersion <= version)
                    tmpList.Add(i);
            });
            return tmpList.OrderByDescending(p => p.OSVersion).ToList();
        }

        /// <summary>
        /// Version.TryParse needs at least two parts, so a bare major number is padded: "10"
        /// becomes 10.0.0, while "10.1" parses as is; either failure returns null.
        /// </summary>
        private Version GetRomVersion(string versionStr)
        {
            Version result;
            if (versionStr.Contains("."))
            {            
                if(!Version.TryParse(versionStr, out result))
                {
                    Trace.TraceInformation("Fireware device version invalid:" + versionStr);
                    return null;
                }
            }
            else
            {
                if (!Version.TryParse(versionStr + ".0.0", out result))
                {
                    Trace.TraceInformation("Fireware version invalid:" + versionStr);
                    return null;
                }
            }
            return result;
        }

        /// <summary>
        /// A Yes clears the shared flag at once, so another item can start a download straight
        /// after the stop.
        /// </summary>
        private bool Model_IsConfirmStopEvent() 
        {
            bool result = OpenConfirmationWindow(GetResourceValue("Repair_Download_Cancel"), ConfirmWindowButtonType.YesNo);
            if(result)
            {               
                _isDownloading = false;
            }
            return result;
        }

        private void Model_MoreThanOneDownloadAlertEvent()
        {
            OpenConfirmationWindow(GetResourceValue("Reinstall_RomList_DownloadMore_Alert"), ConfirmWindowButtonType.Confirm);
        }

        /// <summary>
        /// Next follows the selection only for a downloaded item; selecting one that is not
        /// downloaded leaves NextEnabled as it was.
        /// </summary>
        private void Model_SelectItemChangedEvent(RomViewModel obj)
        {
            UpdateNextBtnText(obj);
            if (obj.IsDownloaded)
            {
                NextEnabled = obj.IsSelected;
            }
        }

        private void Model_DownloadEvent(bool obj)
        {
            ModuleParameter.SubmitAction(EventAction.PP_0051_P_007, TrackingLableType.s_t_Click, "Click");
            // True when a download starts and false when its thread finishes; Home is disabled in
            // between.
            _isDownloading = obj;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = !_isDownloading;
        }

        private void Model_UpdateItemEvent(RomViewModel obj)
        {
            // A list of one item is selected automatically; Next is enabled when any item is
            // downloaded, not only the selected one.
            if (RomViewModels.Count == 1)
            {
                obj.IsSelected = true;
            }

            NextEnabled = RomViewModels.FirstOrDefault(p => p.IsDownloaded) != null;

        }

        private void UpdateNextBtnText(RomViewModel obj)
        {
            // The op is decided first because the switch below reads it.
            JudgeInstallCategory(obj);
            switch ((ModuleParameter as ReinstallModuleParameter).op)
            {
                case Operation.Upgrade:
                    NextText = GetResourceValue("Reinstall_RomList_Upgrade");
                    break;
                case Operation.Reinstall:
                    NextText = GetResourceValue("Reinstall_RomList_Next");
                    break;
            }
        }

        private bool Model_DeleteRomEvent(RomViewModel obj)
        {
            if (OpenConfirmationWindow(GetResourceValue("Reinstall_RomList_Delete_Confirm"), ConfirmWindowButtonType.OKCancel))
            {

                // Removes the archive's whole containing folder, not only the file.
                DirectoryTool.DeleteFolder(Path.GetDirectoryName(obj.ZipRomPath));
                return true;
            }
            return false;

        }

        public DelegateCommand NextCommand { get; set; }
        public DelegateCommand RefreshCommand { get; set; }
 
        private void OnNext()
        {
            // After three or more upgrades recorded by the register service, Next requires
            // registration for the page type that matches the current op; a failed check stops
            // here.
            if(ServiceLocator.Current.GetInstance<IRegisterService>().ReadUsedTimes().upgradeUsedCounter >= 3)
            {
                if(!CheckIsRegisted((ModuleParameter as ReinstallModuleParameter).op == Operation.Reinstall ? PageType.Reinstall : PageType.Upgrade, ""))
                {
                    return;
                }
            }

            ModuleParameter.SubmitAction(EventAction.PP_0051_P_008, TrackingLableType.s_t_Method, "Reinstall");
            // Uses the first selected item; a missing archive aborts without navigating.
            RomViewModel model = RomViewModels.FirstOrDefault(p => p.IsSelected);
            if (model == null || !File.Exists(model.ZipRomPath))
            {
                Trace.TraceWarning("Rom not exist when click next!");
                return;
            }
            (ModuleParameter as ReinstallModuleParameter).romPath = model.ZipRomPath;

            // Tells the guide page which view precedes it and which follows it, both in the
            // Reinstall_MainView region.
            GuideParameter guideParameter = new GuideParameter
            {
                PreRegionName = "Reinstall_MainView",
                PreViewName = NavigationName.UI_0014_P_045,
                NextRegionName = "Reinstall_MainView",
                NextViewName = NavigationName.UI_0720_P_046
            };

            AddNavigateParameter(NavigationParameter.GuideNavigation, guideParameter);
            RequestNavigate("Reinstall_MainView", NavigationName.UI_0020_P_044);
        }

        private void JudgeInstallCategory(RomViewModel model)
        {
            // A missing version falls back to Reinstall, and so does one that cannot be parsed, so
            // the flow never stops on a version it cannot read.
            if(string.IsNullOrEmpty(_androidVersion) || string.IsNullOrEmpty(model.Version))
            {
                Trace.TraceWarning("version is null. device version:" + _androidVersion + ",rom version:" + model.Version);
                (ModuleParameter as ReinstallModuleParameter).op = Operation.Reinstall;
                return;
            }

            try
            {
                Version.TryParse(_androidVersion, out Version androidVersion);
                Version romVersion = GetRomVersion(model.Version);
                // Equal versions mean Reinstall and any difference, higher or lower, means
                // Upgrade; Version equality also compares the number of parts, so a device at 10.0
                // and a ROM at "10" (10.0.0) count as different.
                if (androidVersion == null || romVersion == null)
                {
                    (ModuleParameter as ReinstallModuleParameter).op = Operation.Reinstall;
                }
                else if (androidVersion == romVersion)
                {
                    (ModuleParameter as ReinstallModuleParameter).op = Operation.Reinstall;
                }
                else
                {
                    (ModuleParameter as ReinstallModuleParameter).op = Operation.Upgrade;
                }
            }
            catch(Exception ex)
            {
                Trace.TraceError("Compare devie version with rom version error:" + ex.Message + ". device version:" 
                    + _androidVersion + ",rom version:" + model.Version);
                (ModuleParameter as ReinstallModuleParameter).op = Operation.Reinstall;
            }
        }
    }
}
