/*
 * Runs a hardware verification scan on a connected iOS device and exposes the results to the view
 * through bindable properties. On entering the view it subscribes to feature-activation events,
 * starts a scan and blurs the details when the device is not registered for quality inspection. A
 * scan reads battery, camera and fingerprint diagnostics on a worker thread. Then, on the main
 * thread, it fills the base-info panel and a table comparing the factory values in the device's
 * _fdic with the values read into _dic, and it counts the abnormal rows into ReportResult.
 * _currentDevice is the shared state: the worker writes into its IPhone dictionaries before the
 * main-thread steps read them.
 */
using LogLib;
using Module.Base.Utilities;
using Module.Base.ViewModel;
using Module.Base.ViewModel.Common.Inherit;
using Module.DeviceVerify.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using DialogWindowName = Project.Enums.Control.DialogWindowName;
using DialogWindowParameter = Project.Enums.Control.DialogWindowParameter;
using Project.Events;
using Resource.Utilities;
using Service.iOSSupport.Model;
using Service.RG.Config;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Effects;
using Utilities.ThreadInvoke;

namespace Module.DeviceVerify.ViewModel
{
    /// <summary>
    /// A navigable page view model whose ModuleParameter carries the device to verify and the
    /// navigation bar settings; the base class supplies registration checks, resource lookup,
    /// dialogs and navigation.
    /// </summary>
    internal class DeviceVerifyViewModel : DeviceConnectionBase<ParameterDeviceVerify>
    {
        #region Field
        /// <summary>
        /// Taken from ModuleParameter.Device in OnEnterView. The worker thread and the main-thread
        /// report steps both read and write this object, so it must be set before OnScan runs.
        /// </summary>
        private DeviceData                  _currentDevice;
        /// <summary>
        /// True from the start of a scan until the worker's completion callback runs; the view can
        /// use it to show progress.
        /// </summary>
        private bool                        _IsAnalyzeDevice = false;
        /// <summary>
        /// Set when the worker reports an error. OnActivationChanged checks it so that a failed
        /// scan is not submitted as a used device.
        /// </summary>
        private bool                        isVerifyFailed  = false;
        /// <summary>
        /// Replaced with a new instance at the start of each scan and filled by the worker,
        /// CheckFiveCode and CreateBaseInfo.
        /// </summary>
        private DeviceBaseInfo              _baseinfo;
        private string                      deviceNameAndVersion;
        private string                      reportTime;
        /// <summary>
        /// Localized summary of how many table rows are abnormal; it is written only after a
        /// successful scan.
        /// </summary>
        private string                      _reportResult;
        /// <summary>
        /// Null when the device is registered. Otherwise it holds a Gaussian blur with radius 10
        /// that hides the details.
        /// </summary>
        private BlurEffect                  effectDetail = null;
        /// <summary>
        /// Rebuilt for each scan. The two fixed rows are added first, then one row for each factory
        /// entry that gets a test name.
        /// </summary>
        private ObservableCollection<DeviceVerificationInfo> _verificationInfo;
        /// <summary>
        /// Reset to true when a scan starts. It becomes false at the end of CreateVerifyInfo if any
        /// row is not normal.
        /// </summary>
        private bool                        _isAllOK;
        private string                      errorTip;
        private bool                        isRegisted;
        #endregion

        #region Property

        /// <summary>
        /// Bound flag that is true while a scan is running.
        /// </summary>
        public bool IsAnalyzeDevice
        {
            get { return _IsAnalyzeDevice; }
            set{this.SetProperty(ref _IsAnalyzeDevice,value);}
        }
        public bool IsVerifyFailed
        {
            get { return isVerifyFailed;}
            set{this.SetProperty(ref isVerifyFailed, value);}
        }
        /// <summary>
        /// Assigning a new instance raises change notification. Changes to its own members depend
        /// on DeviceBaseInfo itself.
        /// </summary>
        public DeviceBaseInfo Baseinfo
        {
            get{return _baseinfo;}
            set{ _baseinfo = value;RaisePropertyChanged("Baseinfo"); }
        }
        public string DeviceNameAndVerison
        {
            get{return deviceNameAndVersion;}
            set
            {
                deviceNameAndVersion = value;
                RaisePropertyChanged("DeviceNameAndVerison");
            }
        }
        public string ReportTime
        {
            get{return reportTime;}
            set
            {
                reportTime = value;
                RaisePropertyChanged("ReportTime");
            }
        }

        public string ReportResult
        {
            get { return _reportResult; }
            set
            {
                _reportResult = value;
                RaisePropertyChanged("ReportResult");
            }
        }
        public BlurEffect EffectDetail
        {
            get { return effectDetail; }
            set { this.SetProperty(ref effectDetail, value); }
        }
        /// <summary>
        /// Assigning a new collection raises notification, so the view rebinds to the collection
        /// created for each scan.
        /// </summary>
        public ObservableCollection<DeviceVerificationInfo> verificationInfo
        {
            get{return _verificationInfo;}
            set{_verificationInfo = value;RaisePropertyChanged("verificationInfo");}
        }
        public bool isAllOK
        {
            get { return _isAllOK; }
            set{this.SetProperty(ref _isAllOK,value);}
        }
        /// <summary>
        /// Localized message, containing the device name, that is shown when the worker fails.
        /// </summary>
        public string ErrorTip
        {
            get { return errorTip; }
            set { this.SetProperty(ref errorTip, value); }
        }
        /// <summary>
        /// Result of the last registration check for the quality-inspection feature on this
        /// device's ECID.
        /// </summary>
        public bool IsRegisted
        {
            get { return isRegisted; }
            set { this.SetProperty(ref isRegisted, value); }
        }
        public DelegateCommand ExportCommand
        {
            get;
            set;
        }
        public DelegateCommand ScanCommand
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Export opens the report dialog. Scan records a click and then reruns the whole
        /// verification.
        /// </summary>
        public DeviceVerifyViewModel()
        {
            this.ExportCommand  = new DelegateCommand(OnExport);
            this.ScanCommand    = new DelegateCommand(OnReScan);
        }
        #region Override Function
        /// <summary>
        /// Subscribes before scanning so an activation that arrives during the scan still updates
        /// registration state. OnQuitView removes the same handler, which ties the subscription to
        /// the time the view is shown.
        /// </summary>
        protected override void OnEnterView(NavigationContext navigationContext)
        {
            base.OnEnterView(navigationContext);
            GetEvent<FeatureActivatedEvent>().Subscribe(OnActivationChanged);
            this._currentDevice = this.ModuleParameter.Device;
            this.ModuleParameter.NavigationBarProperty.IsShowBackButton = true;
            this.ModuleParameter.NavigationBarProperty.IsShowHomeButton = true;
            // The scan runs on a worker thread, so the registration check below runs while the
            // scan is still in progress.
            this.OnScan();
            // The false argument is passed here and in OnActivationChanged, while OnExport passes
            // true; the flag's meaning is set by the base class.
            IsRegisted = this.RGCheckDeviceIsAvailable(FeatureType.QualityInspection, this.ModuleParameter.Device.ECIDString, false);
            if (IsRegisted)
                EffectDetail = null;
            else
                EffectDetail = new BlurEffect()
                {
                    Radius = 10,
                    KernelType = System.Windows.Media.Effects.KernelType.Gaussian,
                    RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality,
                };
        }
        /// <summary>
        /// Handles feature activation by checking registration again for the current device and
        /// updating the blur to match.
        /// </summary>
        private void OnActivationChanged(FeatureActivatedInfo info)
        {
            IsRegisted = this.RGCheckDeviceIsAvailable(FeatureType.QualityInspection, this.ModuleParameter.Device.ECIDString, false);
            if (IsRegisted)
            {
                // The device is submitted only if the last scan did not fail. A successful scan
                // already submits it from GetIPhonesoftWareInfo when diagnostics start.
                if (!IsVerifyFailed)
                    this.RGSubmitUsedDeivce(FeatureType.QualityInspection, this.ModuleParameter.Device.ECIDString, this.ModuleParameter.Device.DeviceName);
                EffectDetail = null;
            }
            else
                EffectDetail = new BlurEffect()
                {
                    Radius = 10,
                    KernelType = System.Windows.Media.Effects.KernelType.Gaussian,
                    RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality,
                };
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Records the click as user tracking before scanning again.
        /// </summary>
        private void OnReScan()
        {
            UserTracking.Submit(ViewModelBase.CurrentModule, Core.Tracing.Enum.EventAction.Click, "1");
            this.OnScan();
        }
        /// <summary>
        /// Resets the result flags, marks the scan busy and disables Back and Home. The completion
        /// callback in CretateDeviceinfo enables them again.
        /// </summary>
        private void OnScan()
        {
            this.isAllOK                                                = true;
            this.IsVerifyFailed                                         = false;
            this.IsAnalyzeDevice                                        = true;          
            this.ModuleParameter.NavigationBarProperty.IsBackButtonEnabled = false ;
            this.ModuleParameter.NavigationBarProperty.IsHomeButtonEnabled = false;
            CretateDeviceinfo();
        }
        /// <summary>
        /// Starts a fresh collection and base info, then runs GetIPhonesoftWareInfo on a thread
        /// named "DeviceVerify". The first callback handles errors. The second runs afterwards with
        /// a success flag, and only when that flag is true does it build the report on the main
        /// thread.
        /// </summary>
        private  void CretateDeviceinfo()
        {
            verificationInfo = new ObservableCollection<DeviceVerificationInfo>();
            Baseinfo                        = new DeviceBaseInfo();
            // The 1.5 second sleep inside the worker gives the device time after plug-in or reboot
            // before the diagnostics are queried.
            FunctionInvoke.InvokeByThread(

               () =>
               {
                   // wait plugged in and reboot
                   Thread.Sleep(1500);
                   // Get iphone info
                   GetIPhonesoftWareInfo();

               }, "DeviceVerify",
               (s) =>
               {
                   // Error 
                   IsVerifyFailed = true;
                   // The resource string is a format whose first argument is the device name.
                   this.ErrorTip = string.Format(GetResourceStringValue("Inspection_Nondata_Tip"), _currentDevice.DeviceName);
                   UserTracking.Submit(ViewModelBase.CurrentModule, Core.Tracing.Enum.EventAction.Scan, "failed:not supported;" + UserTracking.GetDeviceInfo());
                   Trace.TraceError("Create DeviceInfo Error" + s);
               },
               (s) =>
               {
                   // This runs whatever the outcome, so Back and Home are always enabled again and
                   // the busy flag always clears.
                   IsAnalyzeDevice         = false;
                   this.ModuleParameter.NavigationBarProperty.IsBackButtonEnabled = true;
                   this.ModuleParameter.NavigationBarProperty.IsHomeButtonEnabled = true;
                   if (s == true)
                   {
                       UserTracking.Submit(ViewModelBase.CurrentModule, Core.Tracing.Enum.EventAction.Scan, "successful;" + UserTracking.GetDeviceInfo());
                       FunctionInvoke.InvokeByMainThread(
                           () =>
                           {
                               // Order matters here. CheckFiveCode and CreateBaseInfo fill
                               // Baseinfo.IsSerialMatch, and CreateVerifyInfo later copies that
                               // value into the model and capacity rows.
                               CheckFiveCode();
                               CreateBaseInfo();
                               CreateVerifyInfo();
                               // Counts the rows that are not normal. Rows with an unknown value
                               // are counted as normal, so they never reach this total.
                               int functionCount = verificationInfo.Count(j => !j.IsNormal);
                               if (functionCount > 0)
                               {
                                   // More than one abnormal row picks the plural format and
                                   // exactly one picks the singular. For example, 3 abnormal rows
                                   // use the plural string formatted with 3.
                                   ReportResult = functionCount > 1 ? GetResourceStringValue("Inspection_Report_Result_Abnormals") : GetResourceStringValue("Inspection_Report_Result_Abnormal");
                                   ReportResult = string.Format(ReportResult, functionCount);
                               }
                               else
                                   ReportResult = GetResourceStringValue("Inspection_Report_Result_NoException");
                           }
                       );
                   }
               });

        }
        /// <summary>
        /// Runs on the worker thread. If there are no factory values it throws, which sends control
        /// to the error callback. Otherwise it copies diagnostics into _dic and the battery health
        /// into _currentDevice.
        /// </summary>
        private void GetIPhonesoftWareInfo()
        {
            // _fdic holds the factory values that CreateVerifyInfo later lists row by row; without
            // any of them there is nothing to compare.
            if (!_currentDevice.IPhone._fdic.Any())
            {
                throw new Exception("You Device Not Support!");
            }
            // Start Diagnostics
            if (_currentDevice.IPhone.StartDiagnostics())
            {
                // Each entry under Diagnostics is read in turn. If there are several, the last one
                // wins for cycle count, serial and battery health.
                IDictionary<string, object> diagnostics_dic = ((Dictionary<string, object>)_currentDevice.IPhone.GetBatteryinfo())["Diagnostics"] as IDictionary<string, object>;
                foreach (var item in diagnostics_dic)
                {
                    Dictionary<string, object> value = item.Value as Dictionary<string, object>;
                    Baseinfo.ChangeTime = value["CycleCount"].ToString();
                    string serial = value["Serial"].ToString();
                    // Stored under "Serial" so that CreateVerifyInfo can compare it with the
                    // battery serial number row.
                    if (_currentDevice.IPhone._dic.ContainsKey("Serial"))
                    {
                        _currentDevice.IPhone._dic["Serial"] = serial;
                    }
                    else
                        _currentDevice.IPhone._dic.Add("Serial", serial);
                    // Health percent is round(capacity / DesignCapacity × 100). The capacity comes
                    // from NominalChargeCapacity, else from BatteryData's MaxCapacity, else from
                    // AppleRawMaxCapacity. For example, 2500 / 3000 × 100 = 83.3, which becomes
                    // 83.
                    double NormalCapacityPCt = 0;
                    if (value.ContainsKey("NominalChargeCapacity"))
                    {
                        Object designCapacity = value["DesignCapacity"];
                        NormalCapacityPCt = Math.Round((double.Parse(value["NominalChargeCapacity"].ToString())) / double.Parse(designCapacity.ToString()) * 100);
                        _currentDevice.BatteryHeadlth = NormalCapacityPCt;
                    }
                    else if (value.ContainsKey("BatteryData"))
                    {
                        Dictionary<String, Object> batteryData = value["BatteryData"] as Dictionary<string, object>;
                        Object designCapacity = batteryData["DesignCapacity"];
                        NormalCapacityPCt = Math.Round((double.Parse(batteryData["MaxCapacity"].ToString())) / double.Parse(designCapacity.ToString()) * 100);
                        _currentDevice.BatteryHeadlth = NormalCapacityPCt;
                    }
                    else
                    {
                        Object MaxCapacity = value["AppleRawMaxCapacity"];
                        Object designCapacity = value["DesignCapacity"];
                        NormalCapacityPCt = Math.Round((double.Parse(MaxCapacity.ToString())) / double.Parse(designCapacity.ToString()) * 100);
                        _currentDevice.BatteryHeadlth = NormalCapacityPCt;
                    }
                    // Clamps the value to at most 100, so a capacity above the design value still
                    // shows as 100%.
                    _currentDevice.BatteryHeadlth = Math.Min(100, _currentDevice.BatteryHeadlth);
                }
                // Get Camera Info
                _currentDevice.IPhone.LoadCameraInfo();
                // The camera step is skipped when LoadCameraInfo gives no Diagnostics key. In that
                // case no camera keys are written, and GetValue later returns "" for them.
                if (((Dictionary<string, object>)_currentDevice.IPhone._cameraInfoDict).ContainsKey("Diagnostics"))
                {
                    IDictionary<string, object> cameraInfo_dic = ((Dictionary<string, object>)_currentDevice.IPhone._cameraInfoDict)["Diagnostics"] as IDictionary<string, object>;
                    foreach (var item in cameraInfo_dic)
                    {
                        Dictionary<string, object> dic = item.Value as Dictionary<string, object>;
                        // Stored under "BackCameCaptity" and "frontCameCaptity", the keys that
                        // CreateVerifyInfo reads for the rear and front camera rows.
                        String serialstr = dic["BackCameraModuleSerialNumString"].ToString();
                        if (_currentDevice.IPhone._dic.ContainsKey("BackCameCaptity"))
                        {
                            _currentDevice.IPhone._dic["BackCameCaptity"] = serialstr;
                        }
                        else
                            _currentDevice.IPhone._dic.Add("BackCameCaptity", serialstr);

                        String frontcameraserialstr = dic["FrontCameraModuleSerialNumString"].ToString();

                        if (_currentDevice.IPhone._dic.ContainsKey("frontCameCaptity"))
                        {
                            _currentDevice.IPhone._dic["frontCameCaptity"] = frontcameraserialstr;
                        }
                        else
                            _currentDevice.IPhone._dic.Add("frontCameCaptity", frontcameraserialstr);
                        String frontCameraModuleSerialNumString = dic["FrontCameraModuleSerialNumString"].ToString();

                        if (_currentDevice.IPhone._dic.ContainsKey("frontCameCaptity"))
                        {
                            _currentDevice.IPhone._dic["frontCameCaptity"] = frontcameraserialstr;
                        }
                        else
                            _currentDevice.IPhone._dic.Add("frontCameCaptity", frontcameraserialstr);
                    }

                }
                // Fingerprint data is loaded before the submit. CreateVerifyInfo keeps a
                // fingerprint row only when "FingerprintSerialNumber" ends up in _dic.
                _currentDevice.IPhone.LoadFingerPrint();
                // Submit device info to generate registration code
                this.RGSubmitUsedDeivce(FeatureType.QualityInspection, this.ModuleParameter.Device.ECIDString, this.ModuleParameter.Device.DeviceName);
            }
            // Runs whether or not StartDiagnostics succeeded.
            _currentDevice.IPhone.CloseDiagnostics();
        }
        /// <summary>
        /// Hashes the serial number, ECID, Wi-Fi address and Bluetooth address, joined with no
        /// separators, and compares the lowercased hex digest with the device's TargetIdentifier.
        /// The result is stored as both a localized label and a flag.
        /// </summary>
        private void CheckFiveCode()
        {
            // These Dictionary indexers throw KeyNotFoundException if a key is absent from _dic.
            string originalString = _currentDevice.IPhone._dic["SerialNumber"];

            String ecid   = _currentDevice.ECIDString;

            String wifimac  = _currentDevice.IPhone._dic["WiFiAddress"];
         
            String bluemac = _currentDevice.IPhone._dic["BluetoothAddress"];

            String hash = Sha1Signature(originalString + ecid + wifimac + bluemac);
            Baseinfo.UDIDMatch = hash.ToLower().Equals(_currentDevice.IPhone._dic["TargetIdentifier"]) ? GetResourceStringValue("Inspection_Info_ActiveState_On") : GetResourceStringValue("Inspection_Info_ActiveState_Off");
            Baseinfo.IsUDIDMatch = hash.ToLower().Equals(_currentDevice.IPhone._dic["TargetIdentifier"]);
        }
        /// <summary>
        /// Returns the SHA-1 digest of the UTF-8 bytes as 40 uppercase hex characters, or "" for
        /// null or whitespace input.
        /// </summary>
        public static string Sha1Signature(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return "";
            }
            var buffer = Encoding.UTF8.GetBytes(str);
            var digest = SHA1.Create().ComputeHash(buffer);
            var sb = new StringBuilder();
            // The "X2" format gives two uppercase digits per byte, so a byte of 10 becomes "0A".
            // CheckFiveCode lowercases the result before it compares.
            foreach (var b in digest) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }
        /// <summary>
        /// Fills the header (name, version and today's date) and the base-info panel. It must run
        /// after CheckFiveCode's Baseinfo work and before CreateVerifyInfo, which reads
        /// IsSerialMatch.
        /// </summary>
        private void CreateBaseInfo()
        {
            DeviceNameAndVerison             = string.Format("{0}({1})",_currentDevice.DeviceName,_currentDevice.DeviceVersion);
            ReportTime                       = System.DateTime.Now.ToString("yyyy-MM-dd");

            string serialstr                = _currentDevice.IPhone.SerialNumber;

            // Derives the production date from the serial number. The result is "" when the year
            // character is not recognized.
            Baseinfo.ProductionData         = GetProducitonTime(serialstr);
            Baseinfo.Activated              = "Activated".Equals(_currentDevice.IPhone._dic["ActivationState"]) ? GetResourceStringValue("Inspection_Info_ActiveState_On") : GetResourceStringValue("Inspection_Info_ActiveState_Off");
            // The jailbreak check runs on a separate task and is not awaited, so IsJalibroken may
            // be set after this method returns.
            Task.Run(async () =>
            {  Baseinfo.IsJalibroken = await _currentDevice.IsJailbreak() ? GetResourceStringValue("Button_id_8") : GetResourceStringValue("Button_id_9"); });
                
            // Uses the health computed by the worker, so it shows 0% if no diagnostics were read.
            Baseinfo.BarreryLife            = _currentDevice.BatteryHeadlth.ToString() + "%";
            // Compares the serial read from the device with the factory DeviceSerialNumber. This
            // flag later decides the model and capacity rows as well.
            Baseinfo.IsSerialMatch          = _currentDevice.IPhone._dic["SerialNumber"] == _currentDevice.IPhone._fdic[IPhoneConnector.Enum.iPhoneFactoryEnum.DeviceSerialNumber];
            Baseinfo.SerailNumberStr        = serialstr;
            Baseinfo.SerailNumber           = Baseinfo.IsSerialMatch ? GetResourceStringValue("Button_id_8") : GetResourceStringValue("Button_id_9");
            Baseinfo.AppleIDLockAppleIDLockStr   = _currentDevice.IPhone.IsOpenFindMyDevice()? GetResourceStringValue("Inspection_Info_AppleID_On") : GetResourceStringValue("Inspection_Info_AppleID_Off");
            Baseinfo.IsAppleIDLockAppleIDLock  = _currentDevice.IPhone.IsOpenFindMyDevice();
        }
        /// <summary>
        /// Builds the comparison table. Two fixed rows, model name and capacity, are followed by
        /// one row per factory entry with a known test name. Each row's status, color and icon are
        /// then set. Any exception is logged and whatever rows were built so far are kept.
        /// </summary>
        private void CreateVerifyInfo()
        {
            try
            {
                // Index numbers rows from 1. Skipped entries do not advance it, so the numbers
                // stay consecutive.
                int index = 1;

                Dictionary<string, string> dic        = _currentDevice.IPhone._dic;

                var ModelName   = new DeviceVerificationInfo()
                {
                    Index           = index++,
                    TestItem        = GetTestName(IPhoneConnector.Enum.iPhoneFactoryEnum.Modelname),
                    FactoryValue    = _currentDevice.GetProductMode(),
                    ReadValue       = _currentDevice.GetProductMode(),
                    IsNormal        = true
                };
                // The capacity is converted from bytes to decimal gigabytes with integer division,
                // so 128000000000 shows as "128G" and 127999999999 as "127G".
                var capacity    = new DeviceVerificationInfo()
                {
                    Index           = index++,
                    TestItem        = GetTestName(IPhoneConnector.Enum.iPhoneFactoryEnum.TotalDiskCapacity),
                    FactoryValue    = (Int64.Parse(_currentDevice.IPhone._dic["TotalDiskCapacity"]) / 1000 / 1000 / 1000).ToString() + "G",
                    ReadValue       = (Int64.Parse(_currentDevice.IPhone._dic["TotalDiskCapacity"]) / 1000 / 1000 / 1000).ToString() + "G",
                    IsNormal        = true
                };
                // The two fixed rows are added here so that they come before every factory row in
                // the collection.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    verificationInfo.Add(ModelName);
                    verificationInfo.Add(capacity);
                });

                foreach (var iphoneTest in _currentDevice.IPhone._fdic)
                {
                    DeviceVerificationInfo dvf = new DeviceVerificationInfo();
                    dvf.Index = index;
                    // GetTestName returns "" for any key it does not list. Such entries are logged
                    // and get no row.
                    string iphoneTestName = GetTestName(iphoneTest.Key);
                    if (string.IsNullOrEmpty(iphoneTestName))
                    {
                        LogMessager.WriteError(string.Format("Get {0} info error!", iphoneTest.Key));
                        continue;
                    }
                    dvf.TestItem = iphoneTestName;
                    dvf.FactoryValue = iphoneTest.Value;
                    // Chooses which key in _dic holds the value read from the device for this
                    // factory item. The case labels shown give the mapping; labels with no
                    // assignment leave ReadValue as it is.
                    switch (iphoneTest.Key)
                    {
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.Modelnumber:
                            dvf.ReadValue = GetValue(dic, "ModelNumber");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.RegulatoryModelNumber:
                            dvf.ReadValue = GetValue(dic, "RegulatoryModelNumber");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.RegionInfo:
                            dvf.ReadValue = GetValue(dic, "RegionInfo");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.BatterySerialNumber:
                            dvf.ReadValue = GetValue(dic, "Serial");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.FingerSerialNumber:
                            // The fingerprint row is left out entirely, not shown as unknown, when
                            // no fingerprint serial was read.
                            if (!dic.Keys.Contains("FingerprintSerialNumber"))
                                continue;
                            dvf.ReadValue = GetValue(dic, "FingerprintSerialNumber");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.BlueToothAddress:
                            // The address readings are uppercased before they are compared with
                            // the factory value.
                            dvf.ReadValue = GetValue(dic, "BluetoothAddress").ToUpper();
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.EthernetAddress:
                            dvf.ReadValue = GetValue(dic, "EthernetAddress").ToUpper();
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.WifiAddress:
                            dvf.ReadValue = GetValue(dic, "WiFiAddress").ToUpper();
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.SerialNumber:
                            dvf.ReadValue = GetValue(dic, "MLBSerialNumber");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.FrontCameraSerialNumber:
                            dvf.ReadValue = GetValue(dic, "frontCameCaptity");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.RearCameraSerialNumber:
                            dvf.ReadValue = GetValue(dic, "BackCameCaptity");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.DeviceSerialNumber:
                            dvf.ReadValue = GetValue(dic, "SerialNumber");
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.Modelname:
                            break;
                        case IPhoneConnector.Enum.iPhoneFactoryEnum.TotalDiskCapacity:
                            break;
                        default: break;
                    }

                    // A row is normal only on an exact, case-sensitive string match between the
                    // read value and the factory value.
                    dvf.IsNormal = dvf.ReadValue == dvf.FactoryValue;
                    // If either side is "", the row is marked unknown, shows "--" for the missing
                    // side and counts as normal. Only rows where both values are present can be
                    // abnormal.
                    if ((dvf.ReadValue == "") || dvf.FactoryValue == "")
                    {
                        dvf.IsNormal = true;
                        dvf.ReadValue = string.IsNullOrEmpty(dvf.ReadValue) ? "--" : dvf.ReadValue;
                        dvf.FactoryValue = string.IsNullOrEmpty(dvf.FactoryValue) ? "--" : dvf.FactoryValue;
                        dvf.IsNormalStr = GetResourceStringValue("Inspection_Table_Result_unknow");
                        dvf.StrForeground = GetResourceBrushValue("Brush_Foreground_FontButton_Normal");
                        dvf.TestStatus = GetResourceImageValue("IMG_inspection_errorinspection_unknow");
                    }
                    else
                    {
                        dvf.IsNormalStr = dvf.IsNormal ? GetResourceStringValue("Inspection_Table_Result_Normal") : GetResourceStringValue("Inspection_Table_Result_abNormal");
                        dvf.StrForeground = dvf.IsNormal ? GetResourceBrushValue("Brush_Foreground_HightLight") : GetResourceBrushValue("Brush_Foreground_Warning");
                        dvf.TestStatus = dvf.IsNormal ? GetResourceImageValue("IMG_inspection_ok") : GetResourceImageValue("IMG_inspection_errorinspection_error");
                    }
                    // Each row is handed to the main thread for adding, after its fields are set.
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        verificationInfo.Add(dvf);
                    });
                    index++;
                }

                // The model and capacity rows compare a value with itself, so they take their
                // status from the serial-number match instead.
                ModelName.IsNormal = Baseinfo.IsSerialMatch;
                capacity.IsNormal = Baseinfo.IsSerialMatch;
                ModelName.IsNormalStr = ModelName.IsNormal ? GetResourceStringValue("Inspection_Table_Result_Normal") : GetResourceStringValue("Inspection_Table_Result_abNormal");
                ModelName.StrForeground = ModelName.IsNormal ? GetResourceBrushValue("Brush_Foreground_HightLight") : GetResourceBrushValue("Brush_Foreground_Warning");
                ModelName.TestStatus = ModelName.IsNormal ? GetResourceImageValue("IMG_inspection_ok") : GetResourceImageValue("IMG_inspection_errorinspection_error");

                // The capacity row takes its label, brush and icon from ModelName.IsNormal, which
                // holds the same value as its own IsNormal.
                capacity.IsNormalStr = ModelName.IsNormal ? GetResourceStringValue("Inspection_Table_Result_Normal") : GetResourceStringValue("Inspection_Table_Result_abNormal");
                capacity.StrForeground = ModelName.IsNormal ? GetResourceBrushValue("Brush_Foreground_HightLight") : GetResourceBrushValue("Brush_Foreground_Warning");
                capacity.TestStatus = ModelName.IsNormal ? GetResourceImageValue("IMG_inspection_ok") : GetResourceImageValue("IMG_inspection_errorinspection_error");

                // isAllOK is false if any row in the collection, fixed or factory, is not normal.
                isAllOK = !verificationInfo.Any(j => !j.IsNormal);
            }
            catch (Exception tempE)
            {
                LogMessager.WriteError("Load Verification error " + tempE.Message);
            }
            verificationInfo.OrderBy(j => j.Index);
        }
        /// <summary>
        /// Returns "" when the dictionary is null or does not contain the key. That "" is what
        /// sends a row to the unknown state in CreateVerifyInfo.
        /// </summary>
        private string GetValue(Dictionary<string, string> dic, string key)
        {
            string value = "";
            if (dic?.ContainsKey(key) == true)
            {
                value = dic[key];
            }
            return value;
        }
        private string GetProducitonTime(string SerialNumber)
        {
            //根据序列号，判断生产年份
            String yearStr                  = "";     //生产年份
            // SerialNumber must have at least five characters: the fourth picks the year and half,
            // the fifth the week. A year character the switch does not list leaves yearStr empty,
            // and the method then returns "".
            String yearKey                  = SerialNumber.Substring(3, 1);
            // The week character must be a key in productWeekDat. Any other character makes the
            // lookup below throw KeyNotFoundException.
            String weekKey                  = SerialNumber.Substring(4, 1);
            bool isBehindHalfYear           = false;
            // Each listed letter gives a year. The second letter of each pair also marks the
            // second half of that year.
            switch (yearKey)
            {
                case "C":
                    yearStr                 = "2010";
                    break;
                case "D":
                    yearStr                 = "2010";
                    isBehindHalfYear        = true;
                    break;
                case "F":
                    yearStr                 = "2011";
                    break;
                case "G":
                    yearStr                 = "2011";
                    isBehindHalfYear        = true;
                    break;
                case "H":
                    yearStr                 = "2012";
                    break;
                case "J":
                    yearStr                 = "2012";
                    isBehindHalfYear        = true;
                    break;
                case "K":
                    yearStr                 = "2013";
                    break;
                case "L":
                    yearStr                 = "2013";
                    isBehindHalfYear        = true;
                    break;
                case "M":
                    yearStr                 = "2014";
                    break;
                case "N":
                    yearStr                 = "2014";
                    isBehindHalfYear        = true;
                    break;
                case "P":
                    yearStr                 = "2015";
                    break;
                case "Q":
                    yearStr                 = "2015";
                    isBehindHalfYear        = true;
                    break;
                case "R":
                    yearStr                 = "2016";
                    break;
                case "S":
                    yearStr                 = "2016";
                    isBehindHalfYear        = true;
                    break;
                case "T":
                    yearStr                 = "2017";
                    break;
                case "V":
                    yearStr                 = "2017";
                    isBehindHalfYear        = true;
                    break;
                case "W":
                    yearStr                 = "2018";
                    break;
                case "X":
                    yearStr                 = "2018";
                    isBehindHalfYear        = true;
                    break;
                case "Y":
                    yearStr                 = "2019";
                    break;
                case "Z":
                    yearStr                 = "2019";
                    isBehindHalfYear        = true;
                    break;
            }
            //获取一年的第一天
            if (string.IsNullOrEmpty(yearStr))
                return "";
            int year = int.Parse(yearStr);
            // The start point is the last day of the previous year, so adding N days lands on day
            // N of the year.
            DateTime firstDayofYear = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Local).AddDays(-1);
            DateTime firstDayofHalfYear = new DateTime(year, 6, 30, 23, 59, 59, DateTimeKind.Local);
            DateTime firstDayofNextYear = new DateTime(year, 12, 31, 23, 59, 59, DateTimeKind.Local);

            //获取此周对应的周数
            int weeks = productWeekDat[weekKey];
            if (isBehindHalfYear)
            {
                // For the second half, the method first moves to the day of the year of 30 June.
                // In a 365-day year that is day 181. The offset is then added, capped by the days
                // left until the year's end.
                firstDayofYear          = firstDayofYear.AddDays(firstDayofHalfYear.DayOfYear);
                firstDayofYear          = firstDayofYear.AddDays(Math.Min(weeks, Math.Min(weeks, firstDayofNextYear.DayOfYear - firstDayofHalfYear.DayOfYear)));
            }
            else
            {
                // For the first half, the offset is capped at 30 June's day of the year. For
                // example, week "3" gives 21 days, so the result is day 21 of the year.
                firstDayofYear          = firstDayofYear.AddDays(Math.Min(weeks, Math.Min(weeks, firstDayofHalfYear.DayOfYear)));
            }
            // CheckYearLoop returns 0 or 1. A result of 1 moves the date ten years later.
            int loop                        = CheckYearLoop();
            firstDayofYear                  = firstDayofYear.AddYears(loop * 10);
            return firstDayofYear.ToString("yyyy-MM-dd");
        }
        
        /// <summary>
        /// Maps the week character to a number of days, seven per step. "1" gives 7, "9" gives 63,
        /// and the letters continue from "C" at 70 up to "Y" at 189.
        /// </summary>
        private Dictionary<String, Int32>   productWeekDat = new Dictionary<String, Int32>(){{"1",7},{"2",14},{"3",21},{"4",28},{"5",35},{"6",42},{"7",49},{"8",56},{"9",63},
                                                                                             {"C",70},{"D",77},{"F",84},{"G",91},{"H",98},{"J",105},{"K",112},{"L",119},{"M",126},{"N",133},
                                                                                             {"P",140},{"Q",147},{"R",154},{"T",161},{"V",168},{"W",175},{"X",182},{"Y",189} };

        /// <summary>
        /// Parses the trailing "major,minor" numbers of the product type, as in "9,1", and returns
        /// 1 when those numbers pass the rule for the device class. It returns 0 when they do not,
        /// when the regex finds no match, or when the device class is not listed.
        /// </summary>
        private int CheckYearLoop()
        {
            int loop = 0;
            string type = _currentDevice.GetProductType();
            //iPhone9,1 | iPod9,1
            Regex regular = new Regex("[0-9]{1,2}[,]{1}[0-9]{1,2}$");
            string tmp  = regular.Match(type).Value;
            if (string.IsNullOrEmpty(tmp))
            {
                Trace.TraceInformation("year loop: match failed of <"+type+">");
                return loop;
            }
            string[] value = tmp.Split(new string[] { "," }, StringSplitOptions.None);
            int low = int.Parse(value[0]);
            int high = int.Parse(value[1]);
            switch (_currentDevice.DeviceType)
            {
                case DeviceClass.iPhone:
                case DeviceClass.iPad:
                    // For iPhone and iPad the threshold is 12,8. So "12,8" and "13,1" give 1, and
                    // "12,1" gives 0.
                    if (low > 12 || (low == 12 && high >= 8))
                    {
                        loop = 1;
                    }
                    break;
                case DeviceClass.iPod:
                    // For iPod, both inner conditions need to be checked. For example, "9,2"
                    // passes the outer test but neither inner one, so it gives 0, while "8,9"
                    // gives 1.
                    if (low > 8 || high >= 9)
                    {
                        if (low == 8 && high >= 9)
                        {
                            loop = 1;
                        }
                        if (low > 11 || high >= 3)
                        {
                            loop = 1;
                        }
                    }
                    break;
                case DeviceClass.AppleTV:
                    // For Apple TV, any major number of 9 or more gives 1.
                    if (low >= 9)
                    {
                        loop = 1;
                    }
                    break;
            }
            return loop;
        }

        /// <summary>
        /// Maps a factory item to its localized row title. Any item not listed returns "", and
        /// CreateVerifyInfo skips such items.
        /// </summary>
        private String GetTestName(IPhoneConnector.Enum.iPhoneFactoryEnum item)
        {
            switch (item)
            {
                case IPhoneConnector.Enum.iPhoneFactoryEnum.Modelname:
                    return GetResourceStringValue("Inspection_Table_DeviceModel");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.TotalDiskCapacity:
                    return GetResourceStringValue("Inspection_Table_DeviceCapacity");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.Modelnumber:
                    return GetResourceStringValue("Inspection_Table_SalesModel");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.RegulatoryModelNumber:
                    return GetResourceStringValue("Inspection_Table_Model");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.RegionInfo:
                    return GetResourceStringValue("Inspection_Table_SalesRegions");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.BatterySerialNumber:
                    return GetResourceStringValue("Inspection_Table_BatterySerialNumber");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.BlueToothAddress:
                    return GetResourceStringValue("Inspection_Table_BluetoothAddress");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.EthernetAddress:
                    return GetResourceStringValue("Inspection_Table_CellularAddress");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.WifiAddress:
                    return GetResourceStringValue("Inspection_Table_WifiAddress");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.SerialNumber:
                    return GetResourceStringValue("Inspection_Table_MotherBoardSerialNumber");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.FrontCameraSerialNumber:
                    return GetResourceStringValue("Inspection_Table_FrontCameraSerialNumber");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.RearCameraSerialNumber:
                    return GetResourceStringValue("Inspection_Table_RearCameraSerialNumber");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.FingerSerialNumber:
                    return GetResourceStringValue("Inspection_Table_FingerPrintSerialNum");
                case IPhoneConnector.Enum.iPhoneFactoryEnum.DeviceSerialNumber:
                    return GetResourceStringValue("Inspection_Table_SerialNumber");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Export needs the device to be registered for quality inspection. Otherwise it records
        /// the failure and stops before the dialog opens.
        /// </summary>
        private void OnExport()
        {
            if (!this.RGCheckDeviceIsAvailable(FeatureType.QualityInspection, base.ModuleParameter.Device.ECIDString, true))
            {
                UserTracking.Submit(ViewModelBase.CurrentModule, Core.Tracing.Enum.EventAction.Export, $"failed:unregistered");
                return;
            }
            //导出报告
            this.AddDialogWindowParameter(DialogWindowParameter.InspectionReport,this);
            // Success is recorded only when OpenDialogWindow returns true.
            if(this.OpenDialogWindow( DialogWindowName.InspectionReport, "", true))
                UserTracking.Submit(ViewModelBase.CurrentModule, Core.Tracing.Enum.EventAction.Export, $"successful");
        }

        /// <summary>
        /// Removes the handler added in OnEnterView so that activation events stop reaching a view
        /// that is no longer shown.
        /// </summary>
        protected override void OnQuitView(NavigationContext navigationContext)
        {
            base.OnQuitView(navigationContext);
            GetEvent<FeatureActivatedEvent>().Unsubscribe(OnActivationChanged);
        }
        /// <summary>
        /// Disconnects of other devices are ignored. Only the device being verified, matched by
        /// ECID, navigates back to the connect page.
        /// </summary>
        protected override void OnDeviceDisconnected(DeviceData device)
        {
            base.OnDeviceDisconnected(device);
            // 监测到收藏的设备的断开事件
            if (device.Ecid == ModuleParameter.Device.Ecid)
            {
                RequestNavigate(RegionName.ModuleWindow, NavigationName.ConnectDevice, Project.Structure.SEnum.NavigationAnimationType.BackOut);
            }
        }
        /// <summary>
        /// Going back navigates to the quality-inspection page with the back-out animation.
        /// </summary>
        protected override void OnGoBack()
        {
            base.OnGoBack();
            RequestNavigate(RegionName.ModuleWindow, NavigationName.QualityInspection, Project.Structure.SEnum.NavigationAnimationType.BackOut);
        }
        #endregion

    }
}
