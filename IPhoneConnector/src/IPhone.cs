using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using IPhoneConnector;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using LogLib;
using IPhoneConnector.Exceptions;
using Utilities.Plist;
using Win32ApiLib;
using IPhoneConnector.Enum;


namespace IPhoneConnector
{
    public partial class IPhone
    {
        public delegate void FileCopyProgressHandler(long fileLength, long bytesCopied, int byteCopy);
        public delegate void AppProxyProgreeHandler(byte[] plistdata);

        internal const string TraceCategory = "IPhoneConnector";
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler SyncCancelled;
        public event FileCopyProgressHandler FileCopyProgress;
        public event Func<Stream, Stream> EventConvertFile;
        public event Action<IPhone, long> EventFileOrDirectoryOpenFailed;

        private long afc_soketid;
        private nint _originhandle;
        private nint _afcHandle = (nint)0;
        public nint AFCHandle { get { return _afcHandle; } set { _afcHandle = value; } }

        private nint _appafcHandle = (nint)0;
        public nint AppAFCHandle { get { return _appafcHandle; } set { _appafcHandle = value; } }

        nint _afcHandle2 = (nint)0;
        nint _notificationsHandle = (nint)0;
        private string _directory;
        private FileSystemAccess _access;

        public bool IsConnected { get; set; }
        public bool IsConnecting { get; set; }

        private string _firmwareVersion;
        private string _productVersion;
        public string ProductVersion { get { return _productVersion; } }
        private string _serialNumber;
        public string DeviceId { get { return _uuid; } }
        public string SerialNumber { get { return _serialNumber; } }
        public bool isBackupEncrypt { get; set; }
        private string _uuid;
        public Dictionary<string, string> _dic = new Dictionary<string, string>();
        public Dictionary<string, string> IPhoneProperty //获取设备的详细属性
        {
            get { return _dic; }
            set { _dic = value; }
        }

        private IPhone _jailbreakIPhone;
        public IPhone JailbreakIPhone
        {
            get { return _jailbreakIPhone; }
            set { _jailbreakIPhone = value; }
        }

        internal bool _supportWifi;
        internal bool _airSync;
        internal bool _wifiState;
        internal int _connectType;

        private bool _isAppAFCHandle;
        public bool IsAppAFCHandle { get { return _isAppAFCHandle; } set { _isAppAFCHandle = value; } }
        private char[] path_separators = new char[] { '/' };

        public int OpertingResult; //连接状态
        internal bool connectJailbreakedStatus;

        private bool _isInputPass;
        public  bool IsInputPass { get { return _isInputPass; } set { _isInputPass = value; } }

        internal bool IsSupportWifi;

        private bool _isAMDeviceConnect;
        public bool IsAMDeviceConnect { get { return _isAMDeviceConnect; } set { _isAMDeviceConnect = value; } }
        private bool _isAMDeviceStartSession;
        public bool IsAMDeviceStartSession { get { return _isAMDeviceStartSession; } set { _isAMDeviceStartSession = value; } }

        public nint DeviceHandle { get; private set; }

        public int ConnectResult;
        /// <summary>
        /// The working directory starts at the device root, and the access mode decides later
        /// whether afc or afc2 is opened.
        /// </summary>
        internal IPhone(nint device, FileSystemAccess access, bool supportWifi)
        {
            _directory = "/";
            _access = access;
            DeviceHandle = device;
            this.IsSupportWifi = supportWifi;
        }

        private long soketid = 0;
        public delegate void WaitForAFCDelegate();
        public bool isSkip = false;
        public Version Device_VERSION;
        private DeviceEventSink DeviceHandleEventSink;
        private IPhoneConnector.Enum.IPodFamily deviceFamily;
        public IPhoneConnector.Enum.IPodFamily DeviceFamily { get { return deviceFamily; } set { deviceFamily = value; } }
        public AsyncWaitData asyncWait;

        /// <summary>
        /// 连接iphone
        /// </summary>
        public void InitDeviceConnect()
        {
            // Connected is raised only when the connection succeeded. IsConnecting is cleared
            // either way unless pairing threw.
            if (this.ConnectToDevice())
            {
                if (Connected != null)
                {
                    Connected.Invoke(this, null);
                }
            }

            IsConnecting = false;
        }

        /// <summary>
        /// 验证设备备份是否被加密
        /// </summary>
        /// <returns></returns>
        public bool CheckDeviceBackupIsEncrypted()
        {
            // This method opens and closes its own connection and session, and it does not update
            // the IsAMDeviceConnect or IsAMDeviceStartSession flags.
            bool WillEncrypt = false;

            int conn_code = AppleMobileDeviceAPI.AMDeviceConnect(DeviceHandle);
            if (conn_code == 0)
            {
                conn_code = AppleMobileDeviceAPI.AMDeviceStartSession(DeviceHandle);

                // This status from starting the session makes the method disconnect, connect again
                // and try starting the session once more.
                if (conn_code == unchecked((int)0xE800001D))
                {
                    AppleMobileDeviceAPI.AMDeviceDisconnect(DeviceHandle);
                    conn_code = AppleMobileDeviceAPI.AMDeviceConnect(DeviceHandle);
                    if (conn_code == 0)
                        conn_code = AppleMobileDeviceAPI.AMDeviceStartSession(DeviceHandle);
                }
                if (conn_code == 0)
                {
                    // Only the exact string "1" counts as encrypted. Null, empty or any other
                    // value gives false.
                    string wee = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.mobile.backup", "WillEncrypt");
                    if (!string.IsNullOrEmpty(wee) && wee == "1")
                    {
                        WillEncrypt = true;
                    }
                    conn_code = AppleMobileDeviceAPI.AMDeviceStopSession(DeviceHandle);
                }
                conn_code = AppleMobileDeviceAPI.AMDeviceDisconnect(DeviceHandle);
            }

            this.isBackupEncrypt = WillEncrypt;
            return WillEncrypt;
        }

        public bool ItemExists(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            path = StandardPathToIPhonePath(path);
            path = FullPath("/", path);
            bool flag = false;
            if (IPhoneFile.GetFileInfo(this, path) != null)
            {
                flag = true;
            }
            return flag;
        }

        public int AMDeviceConnectOrCheck()
        {
            int err = 0;
            if (!IsAMDeviceConnect)
            {
                err = AppleMobileDeviceAPI.AMDeviceConnect(DeviceHandle);
                if (err == 0)
                {
                    IsAMDeviceConnect = true;
                }
            }
            return err;
        }
        public int AMDeviceStartSession()
        {
            int err = 0;
            if (IsAMDeviceStartSession)
            {
                // The session flag can stay set after the device has dropped the session. Reading
                // SerialNumber checks it: a null result means the session is gone, so both flags
                // are reset and the device is reconnected before a new session is started below.
                IntPtr value = AppleMobileDeviceAPI.AMDeviceCopyValue_Int(DeviceHandle, 0, AppleMobileDeviceAPI.StringToCFString("SerialNumber"));
                if (value == IntPtr.Zero)
                {
                    this.DeviceDisconnect();
                    this.DeviceStopSession();
                    this.AMDeviceConnectOrCheck();
                }
            }
            if (!IsAMDeviceStartSession)
            {
                err = AppleMobileDeviceAPI.AMDeviceStartSession(DeviceHandle);
                // On this status the device is reconnected and the session start is tried once
                // more. Any other non-zero status is returned without a retry.
                if (err == unchecked((int)0xE800001D))
                {
                    DeviceDisconnect();
                    err = this.AMDeviceConnectOrCheck();
                    if (err == 0)
                        err = AppleMobileDeviceAPI.AMDeviceStartSession(DeviceHandle);
                }
                if (err == 0)
                {
                    IsAMDeviceStartSession = true;
                }
            }

            return err;
        }
        public int DeviceStopSession()
        {
            int err = AppleMobileDeviceAPI.AMDeviceStopSession(DeviceHandle);
            if (err == unchecked((int)0xE800001E))
            {
                LogMessager.WriteInfo("Session is inactive error!");
            }
            // The flag is cleared even when stopping fails, so the next AMDeviceStartSession call
            // always tries a real session start instead of trusting a stale flag.
            IsAMDeviceStartSession = false;
            return (err);
        }
        public int DeviceDisconnect()
        {
            int err = AppleMobileDeviceAPI.AMDeviceDisconnect(DeviceHandle);
            // The connected flag is cleared only when the disconnect succeeds. After a failed
            // disconnect, AMDeviceConnectOrCheck will not connect again.
            if (err == 0)
            {
                IsAMDeviceConnect = false;
            }
            return err;
        }
        /// <summary>
        /// 连接设备
        /// 若设备已经连接则返回true反之false
        /// </summary>
        /// <returns></returns>
        private bool ConnectToDevice()
        {
            bool flag = false;
            IsConnecting = true;
            int err = AMDeviceConnectOrCheck();
            // Pairing can throw the passcode and iTunes-compatibility exceptions. These pass
            // straight out to the caller of InitDeviceConnect.
            if (DevicePaired())
            {
                err = AMDeviceStartSession();
                LogLib.LogMessager.WriteDebug("AMDeviceStartSession: " + err);
                if (err != 0)
                {
                    err = DeviceStopSession();
                    err = DeviceDisconnect();
                    return false;
                }
            }

            _connectType = AppleMobileDeviceAPI.AMDeviceGetInterfaceType(DeviceHandle);

            LogLib.LogMessager.WriteInfo($"Connect Type is {_connectType}");

            // Interface type 2 is handled as Wi-Fi. Without Wi-Fi support, the session is closed
            // and false is returned. Every other type takes the wired path.
            if (_connectType == 2)
            {
                if (IsSupportWifi)
                {
                    flag = WirelessConn();
                }
                else
                {
                    err = DeviceStopSession();
                    err = DeviceDisconnect();
                }
            }
            else
            {
                flag = WiredConn(1);
            }
            LogLib.LogMessager.WriteDebug("Connect result is " + flag);
            return flag;
        }
        /// <summary>
        /// If the device is not paired yet, pairing is attempted first. The pairing record is then
        /// validated in both cases. The passcode and compatibility statuses throw, and any other
        /// failure returns false.
        /// </summary>
        private bool DevicePaired()
        {
            int err = AppleMobileDeviceAPI.AMDeviceIsPaired(DeviceHandle);
            if (err == 0)
            {
                err = AppleMobileDeviceAPI.AMDevicePair(DeviceHandle);
                LogLib.LogMessager.WriteInfo("AMDevicePair: " + err);
                // From the status comment, this means the device needs its passcode entered before
                // pairing can finish.
                if (err == unchecked((int)0xE800001A))//need input passcode
                {
                    IsInputPass = false;
                    DeviceDisconnect();
                    LogLib.LogMessager.WriteInfo("Need Input Passcode.");
                    throw new IPhoneNeedInputPasscodeException();
                }
                else if ((err == unchecked((int)0xE800000A)) || (err == unchecked((int)0xE8000025)))
                {
                    IsInputPass = false;
                    DeviceDisconnect();
                    LogLib.LogMessager.WriteInfo("iTunes Version not compatible ");
                    throw new DownloadNewtestiTunesException();
                }
                else if (err != 0)
                {
                    ConnectResult = err;
                    return false;
                }
            }
            err = AppleMobileDeviceAPI.AMDeviceValidatePairing(DeviceHandle);
            if (err != 0)
            {
                if (err == unchecked((int)0xE800001C))  //need input passcode
                {
                    DeviceDisconnect();
                    LogLib.LogMessager.WriteInfo("Need Input Passcode.");
                    throw new IPhoneNeedInputPasscodeException();
                }
                else if ((err == unchecked((int)0xE800000A)) || (err == unchecked((int)0xE8000025)))
                {
                    IsInputPass = false;
                    DeviceDisconnect();
                    LogLib.LogMessager.WriteInfo("iTunes Version not compatible ");
                    throw new DownloadNewtestiTunesException();
                }
                else
                {
                    LogLib.LogMessager.WriteInfo("AMDeviceValidatePairing Is Failed, AMDeviceValidatePairing: " + err);
                    return false;
                }
            }
            return true;
        }

        public void RefreshBatteryCurrentCapacity()
        {
            if (DeviceHandle != IntPtr.Zero)
            {
                var currentCapacity = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.mobile.battery", "BatteryCurrentCapacity");
                FillDictionary("BatteryCurrentCapacity", currentCapacity);
            }
        }

        private void GetDeviceBaseInfo()
        {
            var deviceName = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "DeviceName");
            if (!string.IsNullOrEmpty(deviceName))
            {
                // Embedded NUL characters from the native string are removed before the value is
                // stored.
                deviceName = deviceName.Replace("\0", "");
            }
            FillDictionary("DeviceName", deviceName);

            _serialNumber = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "SerialNumber");
            if (string.IsNullOrEmpty(_serialNumber))
            {
                LogMessager.WriteInfo("Get DeviceBase Info Error. SerialNumber:" + _serialNumber);
            }
            else
            {
                _serialNumber = _serialNumber.Replace("\0", "");
            }
            FillDictionary("SerialNumber", _serialNumber);

            var deviceClass = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "DeviceClass");
            if (!string.IsNullOrEmpty(deviceClass))
            {
                deviceClass = deviceClass.Replace("\0", "");
            }
            FillDictionary("DeviceClass", deviceClass);

            var productversion = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "ProductVersion");
            FillDictionary("ProductVersion", productversion);
            Device_VERSION = GetDeviceVersion(productversion);

            // The identifier from AMDeviceCopyDeviceIdentifier is preferred. UniqueDeviceID is
            // read only when that identifier comes back empty.
            var deviceuuid = AppleMobileDeviceAPI.AMDeviceCopyDeviceIdentifier(DeviceHandle);
            this._uuid = AppleMobileDeviceAPI.CFStringRefToString(deviceuuid);
            if (string.IsNullOrEmpty(_uuid))
            {
                _uuid = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "UniqueDeviceID");
            }
            LogMessager.WriteInfo("Device UUID:" + _uuid);
            _firmwareVersion = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "FirmwareVersion");
            _productVersion = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "ProductVersion");

            var currentCapacity = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.mobile.battery", "BatteryCurrentCapacity");
            FillDictionary("BatteryCurrentCapacity", currentCapacity);

            var totalDataAvailable = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.disk_usage", "TotalDataAvailable");
            FillDictionary("TotalDataAvailable", totalDataAvailable);

            var totalDiskCapacity = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.disk_usage", "TotalDiskCapacity");
            FillDictionary("TotalDiskCapacity", totalDiskCapacity);

            var productType = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "ProductType");
            if (!string.IsNullOrEmpty(productType))
            {
                productType = productType.Replace("\0", "");
            }
            FillDictionary("ProductType", productType);

            var storeFront = AppleMobileDeviceAPI.AMDeviceCopyValueStr(DeviceHandle, "com.apple.mobile.iTunes.store", "Storefront");

            GetDeviceFamily(productType);
        }

        private void GetDeviceFamily(string _productType)
        {
            IPhoneConnector.Enum.IPodFamily _deviceFamily;
            switch (_productType)
            {
                /*******iPod********/
                case "iPod1,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPod_Touch_1;
                    break;
                case "iPod2,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPod_Touch_2;
                    break;
                case "iPod3,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPod_Touch_3;
                    break;
                case "iPod4,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPod_Touch_4;
                    break;
                case "iPod5,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPod_Touch_5;
                    break;
                case "iPod7,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPod_Touch_6;
                    break;
                case "iPod9,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPod_Touch_7;
                    break;
                /*******iPhone********/
                case "iPhone1,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone;
                    break;
                case "iPhone1,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_3G;
                    break;
                case "iPhone2,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_3GS;
                    break;
                case "iPhone3,1":
                case "iPhone3,2":
                case "iPhone3,3":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_4;
                    break;
                case "iPhone4,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_4S;
                    break;
                case "iPhone5,1":
                case "iPhone5,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_5;
                    break;
                case "iPhone5,3":
                case "iPhone5,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_5C;
                    break;
                case "iPhone6,1":
                case "iPhone6,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_5S;
                    break;
                case "iPhone7,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_6_Plus;
                    break;
                case "iPhone7,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_6;
                    break;
                case "iPhone8,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_6S;
                    break;
                case "iPhone8,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_6S_Plus;
                    break;
                case "iPhone8,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_SE;
                    break;
                case "iPhone9,1":
                case "iPhone9,3":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_7;
                    break;
                case "iPhone9,2":
                case "iPhone9,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_7_Plus;
                    break;
                case "iPhone10,1":
                case "iPhone10,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_8;
                    break;
                case "iPhone10,2":
                case "iPhone10,5":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_8_Plus;
                    break;
                case "iPhone10,3":
                case "iPhone10,6":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_X;
                    break;
                case "iPhone11,8":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_XR;
                    break;
                case "iPhone11,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_XS;
                    break;
                case "iPhone11,4":
                case "iPhone11,6":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_XS_Max;
                    break;
                case "iPhone12,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_11;
                    break;
                case "iPhone12,3":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_11_Pro;
                    break;
                case "iPhone12,5":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_11_Pro_Max;
                    break;
                /*******iPad********/
                case "iPad1,1":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_1;
                    break;
                case "iPad2,1":
                case "iPad2,2":
                case "iPad2,3":
                case "iPad2,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_2;
                    break;
                case "iPad3,1":
                case "iPad3,2":
                case "iPad3,3":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.The_New_iPad;
                    break;
                case "iPad3,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_4;
                    break;
                case "iPad4,1":
                case "iPad4,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Air;
                    break;
                case "iPad5,3":
                case "iPad5,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Air2;
                    break;
                case "iPad6,11":
                case "iPad6,12":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_5;
                    break;
                case "iPad2,5":
                case "iPad2,6":
                case "iPad2,7":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_mini;
                    break;
                case "iPad4,4":
                case "iPad4,5":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_mini_2;
                    break;
                case "iPad4,7":
                case "iPad4,8":
                case "iPad4,9":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_mini_3;
                    break;
                case "iPad5,1":
                case "iPad5,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_mini_4;
                    break;
                case "iPad6,3":
                case "iPad6,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_9_7_GEN1;
                    break;
                case "iPad6,7":
                case "iPad6,8":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_12_9_GEN1;
                    break;
                case "iPad7,1":
                case "iPad7,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_12_9_GEN2;
                    break;
                case "iPad7,3":
                case "iPad7,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_10_5_GEN2;
                    break;
                case "iPad8,1":
                case "iPad8,2":
                case "iPad8,3":
                case "iPad8,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_11_GEN3;
                    break;
                case "iPad8,5":
                case "iPad8,6":
                case "iPad8,7":
                case "iPad8,8":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_12_9_GEN3;
                    break;
                case "iPad8,9":
                case "iPad8,10":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_11_GEN2;
                    break;
                case "iPad8,11":
                case "iPad8,12":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Pro_12_9_GEN4;
                    break;
                case "iPad11,1":
                case "iPad11,2":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_mini_5;
                    break;
                case "iPad11,3":
                case "iPad11,4":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_Air3;
                    break;
                case "iPad7,5":
                case "iPad7,6":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_6;
                    break;
                case "iPad7,11":
                case "iPad7,12":
                    _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPad_7;
                    break;
                default:
                    // Product types without a case fall back to the HardwareModel entry when it is
                    // present, and to Unknown otherwise.
                    if (_dic != null && _dic.ContainsKey("HardwareModel"))
                    {
                        var hardware = _dic["HardwareModel"] != null ? _dic["HardwareModel"] : string.Empty;
                        if (hardware == "n61ap")
                        {
                            _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_6;
                        }
                        else if (hardware == "n56ap")
                        {
                            _deviceFamily = IPhoneConnector.Enum.IPodFamily.iPhone_6_Plus;
                        }
                        else
                        {
                            _deviceFamily = IPhoneConnector.Enum.IPodFamily.Unknown;
                        }
                    }
                    else
                    {
                        _deviceFamily = IPhoneConnector.Enum.IPodFamily.Unknown;
                    }
                    break;
            }
            DeviceFamily = _deviceFamily;
        }

        /// <summary>
        /// 获取设备是否加密
        /// </summary>
        /// <returns></returns>
        public bool GetDeviceBackUpEncryption()
        {
            bool result = false;

            int conn_code = AMDeviceConnectOrCheck();
            if (conn_code == 0 && AMDeviceStartSession() == 0)
            {
                string wee = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.mobile.backup", "WillEncrypt");
                if (!string.IsNullOrEmpty(wee) && wee == "1")
                {
                    result = true;
                }
            }

            return result;
        }

        public Dictionary<string, string> OnceAgainDeviceProperty()
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();

            var buildversion = "";
            try
            {
                buildversion = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "BuildVersion");
            }
            catch
            {
                LogMessager.WriteInfo("Read device buildversion is error.");
                buildversion = "";
            }
            obj.Add("BuildVersion", buildversion);

            var iccid = "";
            try
            {
                iccid = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "IntegratedCircuitCardIdentity");
            }
            catch
            {
                LogMessager.WriteInfo("Read device ICCID is error.");
                iccid = "";
            }
            obj.Add("ICCID", iccid);

            var imei = "";
            try
            {
                imei = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "InternationalMobileEquipmentIdentity");
            }
            catch
            {
                LogMessager.WriteInfo("Read device IMEI is error.");
                imei = "";
            }
            obj.Add("IMEI", imei);

            var targetidentifier = "";
            try
            {
                targetidentifier = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "UniqueDeviceID");
            }
            catch
            {
                LogMessager.WriteInfo("Read device uniqueID is error.");
                targetidentifier = "";
            }
            obj.Add("TargetIdentifier", targetidentifier);

            return obj;
        }

        public bool IsOpenFindMyDevice()
        {
            bool _is = false;

            int conn_code = AMDeviceConnectOrCheck();
            if (conn_code == 0 && AMDeviceStartSession() == 0)
            {
                string androidvalue = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.fmip", "IsAssociated");
                if (!string.IsNullOrEmpty(androidvalue))
                {
                    bool isnum = false;
                    char[] cs = androidvalue.ToCharArray();
                    // The value is converted only when the last character checked is a digit, so
                    // "1" gives true and "0" gives false. An empty or non-numeric value leaves the
                    // result false.
                    if (cs != null && cs.Count() > 0)
                    {
                        foreach (char c in cs)
                        {
                            if (Char.IsNumber(c))
                            {
                                isnum = true;
                            }
                            else
                            {
                                isnum = false;
                            }
                        }
                    }

                    if (isnum)
                    {
                        if (Convert.ToBoolean(Convert.ToInt32(androidvalue)))
                        {
                            _is = true;
                        }
                        else
                        {
                            _is = false;
                        }
                    }
                }
            }

            return _is;
        }

        public Dictionary<string, object> GetiTunesSettings()
        {
            Dictionary<string, object> result = null;

            int conn_code = AMDeviceConnectOrCheck();
            if (conn_code == 0 && AMDeviceStartSession() == 0)
            {
                IntPtr comitunes = AppleMobileDeviceAPI.getiTunesSetting(DeviceHandle, "com.apple.iTunes");

                IntPtr intptr_data = AppleMobileDeviceAPI.CFPropertyListCreateXMLData(IntPtr.Zero, comitunes);
                int count = 0;
                IntPtr objintptr = IntPtr.Zero;
                if (intptr_data != IntPtr.Zero)
                {
                    count = AppleMobileDeviceAPI.CFDataGetLength(intptr_data);
                    objintptr = AppleMobileDeviceAPI.CFDataGetBytePtr(intptr_data);
                }

                // When no XML data was produced, count stays 0 and the parser receives an empty
                // array. In that case result stays null unless the parser returns a dictionary.
                byte[] plistdata = new byte[count];
                if (objintptr != IntPtr.Zero)
                {
                    for (int i = 0; i < count; i++)
                    {
                        //转intptr 
                        byte bt = Marshal.ReadByte(objintptr, i);
                        plistdata[i] = bt;
                    }
                }
                var obj = PListReadWrite.readPlist(plistdata);
                if (obj != null)
                {
                    result = obj as Dictionary<string, object>;
                }
            }

            return result;
        }

        public byte[] CreateCFData(byte[] databyte)
        {
            byte[] resultbyte = null;

            IntPtr databytes = AppleMobileDeviceAPI.CFDataCreate(IntPtr.Zero, databyte, (UInt32)databyte.Length);
            if (databytes != IntPtr.Zero)
            {
                IntPtr intptr = AppleMobileDeviceAPI.CFDataGetBytePtr(databytes);
                Int32 Length = AppleMobileDeviceAPI.CFDataGetLength(databytes);
                resultbyte = new byte[Length];
                if (intptr != IntPtr.Zero)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        //转intptr 
                        byte bt = Marshal.ReadByte(intptr, i);
                        resultbyte[i] = bt;
                    }
                }
            }

            return resultbyte;
        }

        public byte[] FormatPlistToXMLData(byte[] databyte)
        {
            byte[] resultbyte = null;

            if (databyte != null && databyte.Length != 0)
            {
                IntPtr databytes = AppleMobileDeviceAPI.CFDataCreate(IntPtr.Zero, databyte, (UInt32)databyte.Length);
                if (databytes != IntPtr.Zero)
                {
                    char[] outError = new char[1000];
                    IntPtr cfptr = AppleMobileDeviceAPI.CFPropertyListCreateWithData(IntPtr.Zero, databytes, 0, IntPtr.Zero, outError);

                    IntPtr intptr_databytes = AppleMobileDeviceAPI.CFPropertyListCreateXMLData(IntPtr.Zero, cfptr);
                    if (intptr_databytes != IntPtr.Zero)
                    {
                        int i_length = AppleMobileDeviceAPI.CFDataGetLength(intptr_databytes);
                        IntPtr intptr_ = AppleMobileDeviceAPI.CFDataGetBytePtr(intptr_databytes);
                        resultbyte = new byte[i_length];
                        if (intptr_ != IntPtr.Zero)
                        {
                            for (int i = 0; i < i_length; i++)
                            {
                                //读IntPtr地址中的数据
                                byte bt = Marshal.ReadByte(intptr_, i);
                                resultbyte[i] = bt;
                            }
                        }
                    }
                }
            }

            return resultbyte;
        }
        private void FillDictionary(string key, string value)
        {
            // Existing keys are overwritten, so repeated reads such as a battery refresh replace
            // the old value instead of throwing on a duplicate key.
            if (_dic.ContainsKey(key)) _dic[key] = value;
            else _dic.Add(key, value);
        }

        /// <summary>
        /// Notification回调
        /// </summary>
        /// <param name="str"></param>
        /// <param name="user"></param>
        private void DeviceNotification2(nint str, nint user)
        {
            string notification = AppleMobileDeviceAPI.CFStringRefToStringA(str);
            if (notification == "com.apple.itunes-client.syncCancelRequest")
            {
                if (SyncCancelled != null)
                    SyncCancelled.Invoke(this, null);
            }
        }

        /// <summary>
        /// 检测设备是否需要输入密码
        /// </summary>
        /// <returns></returns>
        public bool IsCheckInputPass()
        {
            bool _ispass = false;

            int conn_code = 1;
            try
            {
                conn_code = AMDeviceConnectOrCheck();
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
            if (conn_code == 0)
            {
                try
                {
                    conn_code = AMDeviceStartSession();
                    if (conn_code == 0)
                    {
                        // An empty domain reads PasswordProtected from the default domain. Only
                        // "1" means a passcode is required.
                        string password = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "",
                                                                    "PasswordProtected");
                        if (!string.IsNullOrEmpty(password))
                        {
                            try
                            {
                                if (password == "1") //1-Need Input Password.
                                {
                                    _ispass = true;
                                }
                                else
                                {
                                    _ispass = false;
                                }
                            }
                            catch (Exception)
                            {
                                _ispass = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
            }

            return _ispass;
        }
        /// <summary>
        /// 有线连接
        /// </summary>
        /// <returns></returns>
        private bool WiredConn(int AfcStartService)
        {
            bool flag = GetDeviceBaseData();
            if (!flag)
            {
                ConnectResult = 0;
                IsConnected = false;
                IsConnecting = false;
                return flag;
            }
            try
            {
                int asr = 0;
                long scon = 0;
                IntPtr schandle = IntPtr.Zero;
                // Only the major parts are compared. For example, 12.4.1 gives 12 and takes the
                // plain AMDeviceStartService path, while 13.0 and later use the secure start.
                if (Device_VERSION.Major < (new Version("13.0.0")).Major)
                {
                    asr = AppleMobileDeviceAPI.AMDeviceStartService(DeviceHandle, "com.apple.mobilesync", ref schandle, IntPtr.Zero);
                    if (asr == 0)
                    {
                        scon = AppleMobileDeviceAPI.AMDServiceConnectionCreateEx(schandle, IntPtr.Zero, IntPtr.Zero);
                    }
                }
                else
                {
                    asr = AppleMobileDeviceAPI.AMDeviceSecureStartServiceEx(DeviceHandle, "com.apple.mobilesync", IntPtr.Zero, ref scon);
                    if (asr == 0)
                    {
                        uint SecureIOContext = AppleMobileDeviceAPI.AMDServiceConnectionGetSecureIOContextEx(scon);
                    }
                }

                LogMessager.WriteInfo($"The device is not initialized? Result: {asr}");

                // The mobilesync connection is opened only to read the start status in asr. It is
                // invalidated and released straight away and never used for syncing.
                if (scon > 0)
                {
                    int invalide_result;
                    if (Environment.Is64BitProcess)
                    {
                        invalide_result = AppleMobileDeviceAPI.AMDServiceConnectionInvalidateEx(scon);
                    }
                    else
                    {
                        invalide_result = AppleMobileDeviceAPI.AMDServiceConnectionInvalidateEx(scon);
                    }

                    if (invalide_result == 0 && scon > 0)
                    {
                        AppleMobileDeviceAPI.CFReleaseEx(scon);
                    }
                }

                // These two start statuses end the wired connection here. The status is left in
                // ConnectResult so the caller can tell these cases apart from the generic failure
                // value 0.
                if (asr == -402653139 || asr == -402653091)
                {
                    flag = false;
                    ConnectResult = asr;
                    return flag;
                }
            }
            catch (Exception ex)
            {
                LogMessager.WriteInfo($"Check device initialized state error: {ex.Message}");
            }

            OpenNotificationProxy();

            // This comparison uses the full version, not just the major part. 12.3.1 opens AFC
            // without a secure context, while 12.4 itself and later open it with one.
            if (Device_VERSION < new Version("12.4"))
            {
                flag = OpenAfcStartService() == 0;
            }
            else
            {
                flag = OpenAFCServiceSetSecureContext();
            }

            if (!flag)
            {
                ConnectResult = 0;
                IsConnected = false;
                IsConnecting = false;
                return flag;
            }

            // 10000 is the value ConnectResult holds after a successful wired connection. Failure
            // paths in this method store 0 or the failing status instead.
            ConnectResult = 10000;
            IsConnected = true;
            IsConnecting = false;
            return true;
        }

        /// <summary>
        /// The default 1.0.0 is overwritten by TryParse, which yields null when the text does not
        /// parse. It is kept only when the ProductVersion lookup throws first because the key is
        /// missing.
        /// </summary>
        private Version GetDeviceVersion(string version)
        {
            Version _version = new Version("1.0.0");
            try
            {
                var _productVersion = _dic["ProductVersion"];
                Version.TryParse(version, out _version);
            }
            catch (Exception ex)
            {
                LogMessager.WriteInfo($"Get device version is exception:" + ex.Message);
            }
            return _version;
        }

        public bool GetDeviceBaseData()
        {
            int err = AMDeviceStartSession();
            if (err != 0)
            {
                ConnectResult = err;
                LogMessager.WriteInfo("AMDeviceStartSession Is Failed, AMDeviceStartSession: " + err);
                err = DeviceStopSession();
                err = DeviceDisconnect();
                if (ConnectResult == unchecked((int)0xE8000013))
                {
                    throw new MobileDriverVersionTooLowException();
                }
                return false;
            }
            // err is still 0 here, so once the session has started this method always returns
            // true.
            GetDeviceBaseInfo();
            if (err != 0)
            {
                ConnectResult = err;
                LogMessager.WriteInfo("AMDeviceStopSession is error. ret:" + err);
                return false;
            }

            return true;
        }
        private bool OpenAFCService(ref long afc_socket_port, ref long soketid, ref int secureContext)
        {
            int err = AMDeviceStartSession();
            if (err != 0)
            {
                ConnectResult = err;
                LogMessager.WriteInfo("[OpenAFCService] [AMDeviceStartSession] Failed, AMDeviceStartSession: " + err);
                err = DeviceStopSession();
                err = DeviceDisconnect();
                if (ConnectResult == unchecked((int)0xE8000013))
                {
                    throw new MobileDriverVersionTooLowException();
                }
                return false;
            }

            err = StartSecureAFCService(ref soketid);
            if (err != 0)
            {
                LogMessager.WriteInfo("OpenAfcStartService ret: " + err);
                // Unlike the pairing and plain-start paths, this path sets IsInputPass to true
                // before throwing the passcode exception.
                if (err == unchecked((int)0xE800001A))//need input passcode
                {
                    IsInputPass = true;
                    LogMessager.WriteInfo("Need Input Passcode.");
                    err = DeviceStopSession();
                    err = DeviceDisconnect();
                    throw new IPhoneNeedInputPasscodeException();
                }
                LogMessager.WriteInfo("Open afc service is error.");
                err = DeviceStopSession();
                err = DeviceDisconnect();
                ConnectResult = err;
                return false;
            }
            // A zero socket means the started service gave no usable connection, so the session is
            // ended and the device disconnected.
            afc_socket_port = AppleMobileDeviceAPI.AMDServiceConnectionGetSocketEx(soketid);
            if (afc_socket_port == 0)
            {
                err = DeviceStopSession();
                err = DeviceDisconnect();
                return false;
            }

            return true;
        }

        private bool OpenNotificationProxy()
        {
            int err = AMDeviceStartSession();
            if (err != 0)
            {
                ConnectResult = err;
                LogMessager.WriteInfo("AMDeviceStartSession Is Failed, AMDeviceStartSession: " + err);
                err = DeviceStopSession();
                err = DeviceDisconnect();
                if (ConnectResult == unchecked((int)0xE8000013))
                {
                    throw new MobileDriverVersionTooLowException();
                }
                return false;
            }
            long np_socketid = 0;

            err = AppleMobileDeviceAPI.AMDeviceSecureStartServiceEx(DeviceHandle, "com.apple.mobile.notification_proxy", IntPtr.Zero, ref np_socketid);

            LogLib.LogMessager.WriteDebug("StartService (Notifications): " + err);

            AppleMobileDeviceAPI.AMDServiceConnectionGetSecureIOContextEx(np_socketid);
            if (err == 0)
            {
                // The sink is kept in a field so the delegate stays referenced for as long as
                // native code may call DeviceNotification2. A delegate that only lived in a local
                // could be collected while still registered.
                DeviceHandleEventSink = new DeviceEventSink(DeviceNotification2);
                if (AppleMobileDeviceAPI.AMDListenForNotificationsEx(np_socketid, DeviceHandleEventSink, IntPtr.Zero) != 0)
                {
                    LogLib.LogMessager.WriteDebug("AMDListenForNotifications is error. AMDListenForNotifications: " + err);
                }
            }
            else
            {
                LogLib.LogMessager.WriteDebug("AMDObserveNotification is error. AMDObserveNotification: " + err);
            }

            // Failures to start or listen on the notification proxy are only logged. The method
            // returns true in every case except a failed session start, so the connection carries
            // on without sync-cancel notifications.
            return true;
        }

        private bool OpenAFCServiceSetSecureContext()
        {
            long afc_socket_port = 0;
            int secureContext = 0;
            bool bret = this.OpenAFCService(ref afc_socket_port, ref soketid, ref secureContext);
            if (!bret)
            {
                return bret;
            }

            // The socket number read from the service connection is passed as the AFC connection
            // handle. _afcHandle receives the open connection, and _originhandle keeps that first
            // value.
            int err = AppleMobileDeviceAPI.AFCConnectionOpen(new IntPtr(afc_socket_port), 0, ref _afcHandle);
            _originhandle = _afcHandle;
            LogLib.LogMessager.WriteDebug("AMDeviceStartSecureService AFCConnectionOpen: " + err);

            if (err != 0)
            {
                return false;
            }

            // The secure context is read only after the AFC connection is open and is then
            // attached to it. A negative context stops the connection and ends the session.
            secureContext = (int)AppleMobileDeviceAPI.AMDServiceConnectionGetSecureIOContextEx(soketid);
            if (secureContext < 0)
            {
                err = DeviceStopSession();
                err = DeviceDisconnect();
                return false;
            }
            err = AppleMobileDeviceAPI.AFCConnectionSetSecureContext(_afcHandle, secureContext);

            return true;
        }
        private int OpenAfcStartService()
        {
            int err = AMDeviceStartSession();
            if (err != 0)
            {
                ConnectResult = err;
                LogMessager.WriteInfo("AMDeviceStartSession Is Failed, AMDeviceStartSession: " + err);
                err = DeviceStopSession();
                err = DeviceDisconnect();
                if (ConnectResult == unchecked((int)0xE8000013))
                {
                    throw new MobileDriverVersionTooLowException();
                }
                return err;
            }
            if (_access == FileSystemAccess.Standard)
            {
                err = AppleMobileDeviceAPI.AMDeviceStartService(DeviceHandle, "com.apple.afc", ref _afcHandle, IntPtr.Zero);
                if (err != 0)
                {
                    if (err == unchecked((int)0xE800001A))//need input passcode
                    {
                        IsInputPass = false;
                        DeviceStopSession();
                        DeviceDisconnect();
                        LogLib.LogMessager.WriteInfo("Need Input Passcode.");
                        throw new IPhoneNeedInputPasscodeException();
                    }
                    LogMessager.WriteDebug("com.apple.afc AMDeviceStartService ret: " + err);
                }
            }
            else if (_access == FileSystemAccess.RootIfAvailable)
            {
                err = AppleMobileDeviceAPI.AMDeviceStartService(DeviceHandle, "com.apple.afc2", ref _afcHandle, IntPtr.Zero);
                if (err == 0)
                {
                    connectJailbreakedStatus = true;
                }
                else
                {
                    LogMessager.WriteDebug("com.apple.afc2 AMDeviceStartService ret: " + err);
                }
            }
            if (err != 0)
            {
                ConnectResult = err;
                return err;
            }
            // _afcHandle goes in holding the started service handle and comes out holding the AFC
            // connection handle, so after this call it no longer refers to the service.
            err = AppleMobileDeviceAPI.AFCConnectionOpen(_afcHandle, 0, ref _afcHandle);

            _originhandle = _afcHandle;
            LogLib.LogMessager.WriteDebug("AMDeviceStartService AFCConnectionOpen: " + err);

            return err;
        }
        /// <summary>
        /// This polls about every six seconds, four before the check and two after, by calling
        /// itself. It stops once asyncWait is null or its Flag is non-zero. Each pass tries to
        /// start the AFC service again.
        /// </summary>
        public void WaitForAFCRestart()//在程序内检测设备是否恢复可用状态
        {
            Thread.Sleep(4000);
            if (asyncWait != null && asyncWait.Flag == 0)//Wait for AFC restart and open socket
            {
                if (AMDeviceConnectOrCheck() == 0 && AMDeviceStartSession() == 0)
                {
                    long afc_socket_port = 0;
                    StartSecureAFCService(ref afc_socket_port);
                }
                Thread.Sleep(2000);

                if (asyncWait != null && asyncWait.Flag == 0)
                {
                    WaitForAFCRestart();
                }
            }
        }

        private bool WirelessConn()
        {
            int err = 0;
            this.GetDeviceBaseInfo();

            long afc_socket_port = 0;
            int secureContext = 0;
            err = StartSecureAFCService(ref afc_soketid);

            if (err != 0)
            {
                err = DeviceStopSession();
                err = DeviceDisconnect();
                return false;
            }
            afc_socket_port = AppleMobileDeviceAPI.AMDServiceConnectionGetSocketEx(afc_soketid);
            if (afc_socket_port == 0)
            {
                err = DeviceStopSession();
                err = DeviceDisconnect();
                return false;
            }

            secureContext = (int)AppleMobileDeviceAPI.AMDServiceConnectionGetSecureIOContextEx(afc_soketid);
            if (secureContext < 0)
            {
                err = DeviceStopSession();
                err = DeviceDisconnect();
                return false;
            }

            err = AppleMobileDeviceAPI.AFCConnectionOpen(new IntPtr(afc_socket_port), 0, ref _afcHandle);
            _originhandle = _afcHandle;
            LogLib.LogMessager.WriteDebug("AFCConnectionOpen: " + err);
            if (err != 0)
                return false;

            err = AppleMobileDeviceAPI.AFCConnectionSetSecureContext(_afcHandle, secureContext);

            if (err != 0)
                return false;

            DeviceHandleEventSink = new DeviceEventSink(DeviceNotification2);

            if (err != 0)
                return false;

            IsConnected = true;
            IsConnecting = false;
            return true;
        }
        private int StartSecureAFCService(ref long soketid)
        {
            // With RootIfAvailable, only afc2 is tried and its status is returned as is. The
            // following branch is reached only for Standard. Any other access value returns 1.
            if (_access == FileSystemAccess.RootIfAvailable)
            {
                int jberr = AppleMobileDeviceAPI.AMDeviceSecureStartServiceEx(DeviceHandle, "com.apple.afc2", IntPtr.Zero, ref soketid);
                Trace.WriteLine("AMDeviceSecureStartService (AFC2): " + soketid, TraceCategory);
                if (jberr == 0)
                {
                    connectJailbreakedStatus = true;
                }
                return jberr;
            }
            else if (_access == FileSystemAccess.Standard || _access == FileSystemAccess.RootIfAvailable)
            {
                int err = AppleMobileDeviceAPI.AMDeviceSecureStartServiceEx(DeviceHandle, "com.apple.afc", IntPtr.Zero, ref soketid);
                Trace.WriteLine("AMDeviceSecureStartService (AFC): " + soketid, TraceCategory);
                return err;
            }
            return 1;
        }

        public string GetDeviceUUID()
        {
            string _uuidid = "";
            int conn_code = AMDeviceConnectOrCheck();
            if (conn_code == 0 && AMDeviceStartSession() == 0)
            {
                // This throws if the native call returns null, because ToString is called on the
                // result without a check.
                _uuidid = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, "UniqueDeviceID").ToString();
            }

            return _uuidid;
        }

        /// <summary>
        /// AFC离线时关闭AFC句柄
        /// </summary>
        internal void OnDisconnect()
        {
            // The AFC handle is closed and the device disconnected before Disconnected is raised,
            // so handlers already see the closed state. Zero handles are skipped.
            IsConnected = false;
            if (_afcHandle != IntPtr.Zero)
            {
                AppleMobileDeviceAPI.AFCConnectionClose(_afcHandle);
                _afcHandle = IntPtr.Zero;
            }
            if (DeviceHandle != IntPtr.Zero)
            {
                DeviceDisconnect();
            }

            if (Disconnected != null)
                Disconnected.Invoke(this, null);
        }

        public string FullPath(string path1, string path2)
        {
            if (path1 == null || path1 == string.Empty)
                path1 = "/";
            if (path2 == null || path2 == string.Empty)
                path2 = "/";
            string[] pathArr;
            // An absolute path2 replaces path1 entirely. Empty and "." segments are dropped, and
            // ".." never climbs above the root. For example, ("/a/b", "../c") gives "/a/c", ("x",
            // "./y//z") gives "/x/y/z", and ("/", "../..") gives "/".
            if (path2[0] == '/')
                pathArr = path2.Split(path_separators);
            else if (path1[0] == '/')
                pathArr = (path1 + "/" + path2).Split(path_separators);
            else
                pathArr = ("/" + path1 + "/" + path2).Split(path_separators);
            string[] pathArr2 = new string[pathArr.Length];
            int pathArr2_length = 0;
            for (int i = 0; i < pathArr.Length; i++)
            {
                if (pathArr[i] == "..")
                {
                    if (pathArr2_length > 0)
                        pathArr2_length--;
                }
                else if (pathArr[i] != "." && pathArr[i] != "")
                {
                    pathArr2[pathArr2_length++] = pathArr[i];
                }
            }

            return "/" + string.Join("/", pathArr2, 0, pathArr2_length);
        }
        internal static string StandardPathToIPhonePath(string path)
        {
            path = path.Replace("\\", "/");
            return path;
        }

        public int ChangeBackupPassword(string uuid, string oldP, string newP)
        {
            AppleMobileDeviceAPI.AMSInitialize();
            LogLib.LogMessager.WriteInfo("ChangeBackupPassword method,uuid:" + uuid);
            int num = 0;
            var _result = AppleMobileDeviceAPI.AMChangeBackupPassword(uuid, oldP, newP, ref num);
            LogLib.LogMessager.WriteInfo("ChangeBackupPassword result:" + _result);
            if (_result == 3 && num == -1)
            {
                _result = 0;
            }
            return _result;
        }
        public void OnEventFileOrDirectoryOpenFailed(long resultCode)
        {
            EventFileOrDirectoryOpenFailed?.Invoke(this, resultCode);
        }
        public unsafe byte[] GetApplicationContent(bool IsAppData)
        {
            if (!IsConnected)
            {
                return null;
            }
            if (AMDeviceConnectOrCheck() != 0)
            {
                DeviceDisconnect();
                return null;
            }
            if (AMDeviceStartSession() != 0)
            {
                DeviceStopSession();
                DeviceDisconnect();
                return null;
            }

            IntPtr information = IntPtr.Zero;
            if (IsAppData)
            {
                var keyptr = AppleMobileDeviceAPI.StringToCFString("ApplicationType");
                var valueptr = AppleMobileDeviceAPI.StringToCFString("System");
                information = AppleMobileDeviceAPI.CFDictionaryCreate(IntPtr.Zero, ref keyptr, ref valueptr, 1, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                var keyptr = AppleMobileDeviceAPI.StringToCFString("ApplicationType");
                var valueptr = AppleMobileDeviceAPI.StringToCFString("User");

                // For user apps, the query dictionary is built with the CFType key and value
                // callbacks so it retains its entries. It also asks only for the listed
                // ReturnAttributes. System apps are queried with a one-entry dictionary and no
                // attribute list.
                var coreFoundationModuleAddress = DLLWrapper.LoadLibrary("CoreFoundation.dll");
                IntPtr cfStringKeyCallBacks = DLLWrapper.GetFunctionAddress(coreFoundationModuleAddress, "kCFTypeDictionaryKeyCallBacks");
                IntPtr cfStringValueCallbacks = DLLWrapper.GetFunctionAddress(coreFoundationModuleAddress, "kCFTypeDictionaryValueCallBacks");
                var ure = DLLWrapper.GetFunctionAddress(coreFoundationModuleAddress, "kCFBooleanTrue");
                var dictionaryReference = AppleMobileDeviceAPI.CFDictionaryCreateMutable(0, 0, cfStringKeyCallBacks, cfStringValueCallbacks);
                AppleMobileDeviceAPI.CFDictionarySetValue(dictionaryReference, (void*)(IntPtr)keyptr, (void*)(IntPtr)valueptr);

                var attributes = new[] { AppleMobileDeviceAPI.StringToCFString("CFBundleIdentifier"),
                                         AppleMobileDeviceAPI.StringToCFString("CFBundleDisplayName"),
                                         AppleMobileDeviceAPI.StringToCFString("CFBundleVersion"),
                                         AppleMobileDeviceAPI.StringToCFString("CFBundleShortVersionString"),
                                         AppleMobileDeviceAPI.StringToCFString("iTunesMetadata"),
                                         AppleMobileDeviceAPI.StringToCFString("StaticDiskUsage"),
                                         AppleMobileDeviceAPI.StringToCFString("CFBundleName"),
                                         AppleMobileDeviceAPI.StringToCFString("MinimumOSVersion"),
                                         AppleMobileDeviceAPI.StringToCFString("UIFileSharingEnabled"),
                                         AppleMobileDeviceAPI.StringToCFString("DynamicDiskUsage"),
                                         AppleMobileDeviceAPI.StringToCFString("StaticDiskUsage"),
                                         AppleMobileDeviceAPI.StringToCFString("Entitlements"),
                                         AppleMobileDeviceAPI.StringToCFString("SignerIdentity"),
                                         AppleMobileDeviceAPI.StringToCFString("CFBundleDocumentTypes")
                };
                IntPtr cfArray = IntPtr.Zero;
                cfArray = AppleMobileDeviceAPI.CFArrayCreate(IntPtr.Zero, attributes, attributes.Length, cfArray);
                AppleMobileDeviceAPI.CFDictionarySetValue(dictionaryReference, (void*)(IntPtr)AppleMobileDeviceAPI.StringToCFString("ReturnAttributes"), (void*)(IntPtr)cfArray);
                information = (IntPtr)dictionaryReference;
            }

            IntPtr infoResult = IntPtr.Zero;
            // The lookup status is not checked. If infoResult stays zero, no XML data is produced
            // and an empty array is returned.
            AppleMobileDeviceAPI.AMDeviceLookupApplications(DeviceHandle, information, ref infoResult);

            IntPtr intptr_data = AppleMobileDeviceAPI.CFPropertyListCreateXMLData(IntPtr.Zero, infoResult);
            int count = 0;
            IntPtr objintptr = IntPtr.Zero;
            if (intptr_data != IntPtr.Zero)
            {
                count = AppleMobileDeviceAPI.CFDataGetLength(intptr_data);
                objintptr = AppleMobileDeviceAPI.CFDataGetBytePtr(intptr_data);
            }

            byte[] plist_data = new byte[count];
            if (objintptr != IntPtr.Zero)
            {
                byte bt = 0;
                for (int i = 0; i < count; i++)
                {
                    //转intptr 
                    bt = Marshal.ReadByte(objintptr, i);
                    // Zero bytes are written as spaces, so the returned XML never contains a NUL
                    // byte.
                    plist_data[i] = (bt == 0) ? (byte)' ' : bt;
                }
                GC.Collect();
            }

            return plist_data;
        }
    }
}
