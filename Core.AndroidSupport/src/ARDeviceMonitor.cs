/*
 * Watches USB plug and unplug for Android devices and drives each one toward a working adb
 * connection, reporting every stage through events. RegisterUsbMonitor checks an APK, loads the
 * vendor table, starts a BaseMonitor and scans the devices already attached. Each insert, and the
 * start-up scan, runs OnUsbConnected on its own thread. That method collects candidate devices
 * from the PnP list, lets DeviceConnectingEvent veto them, and queries adb for each through
 * checkDeviceUsbModel and GetAdbDeviceStatus, which raise connect, offline or debug-mode events.
 * Removals are filtered the same way and reported through DeviceDisconnectEvent.
 */
using Core.AndroidSupport.AdbTool;
using Core.AndroidSupport.ApkTool;
using Core.AndroidSupport.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Core.AndroidSupport
{
    /// <summary>
    /// Android设备监视器
    /// </summary>
    public class ARDeviceMonitor
    {
        // usb监控信息
        private BaseMonitor baseMonitor = null;

        private string ProductName = "";

        public ARDeviceMonitor(string productName)
        {
            ProductName = productName;
        }
        /// <summary>
        /// 设备对应usb序列号 现在只支持一个设备
        /// </summary>
        private string _rootSerialNumber;
        /// <summary>
        /// Cleared on each RegisterUsbMonitor call.
        /// </summary>
        public string RootSerialNumber
        {
            get { return _rootSerialNumber; }
            set { _rootSerialNumber = value; }
        }

        /// <summary>
        /// 打开usb的MTP模式
        /// </summary>
        /// <param name="vpid"></param>
        public delegate void OpenUsbMTPModelHandler(string vpid);
        public event OpenUsbMTPModelHandler OpenUsbMTPModelEvent;

        /// <summary>
        /// 设备插入
        /// </summary>
        /// <param name="userDeviceInfo">设备序列号</param>
        public delegate bool DeviceConnectingHandler(UsbDeviceInfo userDeviceInfo);
        /// <summary>
        /// Subscribers return false to drop a device before adb is queried for it; see
        /// OnUsbConnected.
        /// </summary>
        public event DeviceConnectingHandler DeviceConnectingEvent;


        /// <summary>
        /// 设备连接成功
        /// </summary>
        /// <param name="serialNumber">设备序列号</param>
        public delegate void DeviceConnectHandler(string serialNumber, string vpid);
        public event DeviceConnectHandler DeviceConnectEvent;


        /// <summary>
        /// 设备断开
        /// </summary>
        /// <param name="userDeviceInfo">设备信息</param>
        public delegate bool DeviceDisconnectHandler(UsbDeviceInfo userDeviceInfo);
        public event DeviceDisconnectHandler DeviceDisconnectEvent;

        /// <summary>
        /// 打开USB Debug模式事件
        /// </summary>
        /// <param name="serialNumber">设备序列号</param>
        /// <param name="isUnauthorized">是否是解决Unauthorized</param>
        public delegate bool OpenDebugModelHandler(string serialNumber, string vpid, bool isUnauthorized, bool isCheckDrive);

        /// <summary>
        /// The returned bool becomes the result of OpenDeviceDebugModel, and callers use it to
        /// decide whether to go on.
        /// </summary>
        public event OpenDebugModelHandler OpenDebugModelEvent;




        /// <summary>
        /// isUniversal is false on the first driver request for a serial. It is true on later
        /// requests and after an uninstall; see the three-argument checkDeviceUsbModel.
        /// </summary>
        public delegate void InstallADBDriveHandler(string serialNumber, string vpid, bool isUniversal);
        public event InstallADBDriveHandler InstallADBDriveEvent;



        public delegate void QRScanConnectHandler();
        public event QRScanConnectHandler QRScanConnectEvent;

        public delegate void DeviceOffLineHandler(string serialNumber, string vpid);
        public event DeviceOffLineHandler DeviceOffLineEvent;

        public delegate void DeviceConnectErrorHandler(ErrorEnum errorEnum, string errorMsg, int level = 0);
        public event DeviceConnectErrorHandler DeviceConnectErrorEvent;


        /// <summary>
        ///  非usbmtp模式下 所有设备Device
        /// </summary>
        public delegate void NormalConnectErrorHandler(string serialNumber, string vpid);
        public event NormalConnectErrorHandler NormalConnectErrorEvent;


        /// <summary>
        /// Lower-case driver service names. An entity counts when its lower-cased service name is a
        /// substring of one of these entries.
        /// </summary>
        private string[] Usbccgp = new string[] { "usbccgp", "dg_ssudbus" };

        /// <summary>
        /// Matched by the same substring rule as Usbccgp.
        /// </summary>
        private string[] UsbAndroidService = new string[] { "wudfwpdmtp", "wudfrd", "usbstor" };

        /// <summary>
        /// 注册监听Event
        /// </summary>
        public int RegisterUsbMonitor()
        {
            // Any nonzero result from the APK check is returned as is, before any monitoring
            // starts.
            int apkResult = ApkHelper.CheckApkAvailable(ApkEnum.FtpServiceAPK);
            if (apkResult != 0)
            {
                return apkResult;
            }


            RootSerialNumber = "";

            // 初始化配置
            DEVICEPVID.Instance().InitDeviceConfig();


            // Usb变化监控
            baseMonitor = new BaseMonitor();
            // WMI is polled with a one-second WITHIN interval. On failure, AddUSBEventWatcher has
            // already stopped any watcher it started, and -3 is returned.
            bool isSucess = baseMonitor.AddUSBEventWatcher(usbConnectEventHandler, usbDisconnectEventHandler, new TimeSpan(0, 0, 1));
            if (isSucess == false)
            {
                baseMonitor = null;
                return -3;
            }

            // 检查已连接上的
            WaitDeviceConnected();

            // Returns 0 as soon as the start-up scan thread is launched, without waiting for the
            // scan to finish.
            return 0;
        }



        /// <summary>
        /// 获取连接设备名称
        /// </summary>
        /// <param name="VPID"></param>
        /// <returns></returns>
        public string GetConnectDeviceName(string VPID)
        {
            if (string.IsNullOrEmpty(VPID))
            {
                return "unknown device";
            }
            string vid = "";
            // Unlike the ini check, this match is case-sensitive. A lower-case "vid_1a2b" leaves
            // vid empty, so the lookup uses an empty string, and an empty name yields "unknown
            // device".
            Match match = Regex.Match(VPID, @"VID_[0-9|A-F]{4}");
            if (match.Success)
            {
                vid = match.Value;
            }


            string deviceTypeName = DEVICEPVID.Instance().GetDeviceTypeName(vid);

            if (string.IsNullOrEmpty(deviceTypeName))
                return "unknown device";


            return deviceTypeName;
        }

        // Key is serial，Value is count
        private Dictionary<string, int> connectedDevices = new Dictionary<string, int>();
        private Dictionary<string, int> disconnectDevices = new Dictionary<string, int>();

        /// <summary>
        /// Counts driver-install requests per serial number. An entry is added on the first request
        /// and kept across later plug-ins of the same serial.
        /// </summary>
        private Dictionary<string, int> driverCaches = new Dictionary<string, int>();

        private void usbConnectEventHandler(object sender, EventArrivedEventArgs e)
        {
            string vid = "";
            string pid = "";
            // Both values are "" when the event carries no VID, and handling ends here.
            baseMonitor.getUsbVPid(e, ref vid, ref pid);
            if (string.IsNullOrEmpty(vid))
            {
                return;
            }






            // Only vendors known to the DEVICEPVID table are handled.
            bool isCheckVid = DEVICEPVID.Instance().CheckIsAndroidDevice(vid);
            if (!isCheckVid)
            {
                // 不可用设备
                return;
            }



            // The serial is derived from the device id in the event's Dependent reference.
            string serialNumber = USBInfoManager.getUsbDeviceSerNumber(baseMonitor.getUsbDeviceID(e));
            if (string.IsNullOrEmpty(serialNumber))
            {
                return;
            }


            // 等设备完全插入后 再进行响应


            WaitDeviceConnected(vid, pid, serialNumber);
        }



        private void usbDisconnectEventHandler(object sender, EventArrivedEventArgs e)
        {

            System.Diagnostics.Trace.TraceInformation("device disconnneted");
            // Once the monitor has been cleared, late removal events are ignored.
            if (baseMonitor == null)
                return; // 已经退出了

            string vid = "";
            string pid = "";
            baseMonitor.getUsbVPid(e, ref vid, ref pid);

            if (string.IsNullOrEmpty(vid))
            {
                return;
            }

            bool isCheckVid = DEVICEPVID.Instance().CheckIsAndroidDevice(vid);
            if (!isCheckVid)
            {
                // 不可用设备
                return;
            }

            string serialNumber = USBInfoManager.getUsbDeviceSerNumber(baseMonitor.getUsbDeviceID(e));

            if (string.IsNullOrEmpty(serialNumber))
            {
                return;
            }



            UsbDeviceInfo usbInfo = new UsbDeviceInfo();
            usbInfo.Pid = pid;
            usbInfo.Vid = vid;
            usbInfo.Serialnumber = serialNumber;

            // The removal is reported without further checks, and pid may be empty.
            DeviceDisconnectEvent?.Invoke(usbInfo);

        }


        /// <summary>
        /// 当有未连接手机的 Usb插入
        /// 获取枚举的usb设备，如找到android这设备，则进行相关处理
        /// </summary>
        private void WaitDeviceConnected(string vid = null, string pid = null, string serialNumber = null)
        {
            // Moves handling off the WMI callback so that slow adb queries do not hold it. Each
            // call starts its own foreground thread, so several scans can overlap and the process
            // stays alive until they end.
            Thread task = new Thread(() =>
            {
                // An empty vid means a full scan of the attached devices rather than handling one
                // known device.
                if (string.IsNullOrEmpty(vid))
                {
                    OnUsbConnected(null, null, null);
                }
                else
                {
                    OnUsbConnected(vid, pid, serialNumber);
                }

            });
            task.Name = "ADConnectionThread";
            task.Start();
        }



        private void OnUsbConnected(string vid, string pid, string serialNumber)
        {
            /// 枚举android usb设备
            /// winusb模式优先使用
            /// 厂商不同 枚举方式会不一样 查询 usbccgp dg_ssudbus 三星，华为设备开启手机多媒体导致的问题
            /// 通过 device遍历方式 无法枚举到winusb 设备
            List<UsbPnPEntityInfo> usbPnpEntityList = UsbCore.GetAllAndroidPnPEntitiesList(vid);

            var connectingDevices = new List<UsbDeviceInfo>();

            // Without a serial, candidates come from the PnP list, which is narrowed by vid for a
            // plug-in and taken whole for the start-up scan. With a serial, the event's values are
            // used directly, and the list serves only for the later checks.
            if (string.IsNullOrEmpty(serialNumber))
            {
                if (usbPnpEntityList != null && usbPnpEntityList.Count > 0)
                {
                    // 获取usb序列号，必须是存在 通过此方式获取序列号
                    foreach (var usbPnpEntity in usbPnpEntityList)
                    {
                        UsbDeviceInfo dynaUSBInfo = new UsbDeviceInfo();

                        if (!string.IsNullOrEmpty(usbPnpEntity.Service))
                        {

                            // Entities whose PnP id yields no serial are skipped.
                            dynaUSBInfo.Serialnumber = USBInfoManager.getUsbDeviceSerNumber(usbPnpEntity.PNPDeviceID);

                            if (!string.IsNullOrEmpty(dynaUSBInfo.Serialnumber))
                            {

                                // Example: service "WUDFRd" becomes "wudfrd", which is contained
                                // in the "wudfrd" entry, so i1 is 1. A service named "usb" would
                                // also match, because it is contained in "usbstor".
                                int i1 = UsbAndroidService.Count(u => u.Contains(usbPnpEntity.Service.ToLower()));
                                int i2 = Usbccgp.Count(u => u.Contains(usbPnpEntity.Service.ToLower()));



                                bool isAdbEntity = false;
                                string name = !string.IsNullOrEmpty(usbPnpEntity.Name) ? usbPnpEntity.Name.ToLower() : "unkown";
                                string des = !string.IsNullOrEmpty(usbPnpEntity.Description) ? usbPnpEntity.Description.ToLower() : "unkown";


                                // A name or description that mentions adb or android qualifies
                                // even when the service is not listed.
                                if (name.Contains("adb") || name.Contains("android") ||
                                    des.Contains("adb") || des.Contains("android"))
                                {
                                    // 4.2.1 配置ADB驱动，重启终端后会有ADB设备增加 
                                    // 会导致兼容性问题
                                    isAdbEntity = true;
                                }

                                if (isAdbEntity || i2 > 0 || i1 > 0)
                                {
                                    // Vid and Pid are always empty on this new object, so both are
                                    // filled from the PnP id. A missing VID token leaves Vid
                                    // empty, and the entry is then dropped below.
                                    if (string.IsNullOrEmpty(dynaUSBInfo.Vid))
                                    {

                                        Match match = Regex.Match(usbPnpEntity.PNPDeviceID, @"VID_[0-9|A-F]{4}");
                                        if (match.Success)
                                        {
                                            dynaUSBInfo.Vid = match.Value;
                                        }
                                    }

                                    if (string.IsNullOrEmpty(dynaUSBInfo.Pid))
                                    {
                                        Match match = Regex.Match(usbPnpEntity.PNPDeviceID, @"PID_[0-9|A-F]{4}");
                                        if (match.Success)
                                        {
                                            dynaUSBInfo.Pid = match.Value;
                                        }
                                    }
                                    connectingDevices.Add(dynaUSBInfo);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                UsbDeviceInfo dynaUSBInfo = new UsbDeviceInfo();
                dynaUSBInfo.Vid = vid;
                dynaUSBInfo.Pid = pid;
                dynaUSBInfo.Serialnumber = serialNumber;
                connectingDevices.Add(dynaUSBInfo);
            }


            for (int i = 0; i < connectingDevices.Count(); i++)
            {
                // Drops entries that lack a serial or a vid. i is stepped back so that the entry
                // moved into this slot by the removal is not skipped.
                if (string.IsNullOrEmpty(connectingDevices[i].Serialnumber) || string.IsNullOrEmpty(connectingDevices[i].Vid))
                {
                    connectingDevices.Remove(connectingDevices[i]);
                    i--;
                }
            }

            // 移除不需要处理的
            for (int i = 0; i < connectingDevices.Count();)
            {
                // With several subscribers only the last handler's return value counts, as for any
                // multicast delegate that returns a value. With no subscriber, every device is
                // kept.
                if (DeviceConnectingEvent != null)
                {
                    if (!DeviceConnectingEvent(connectingDevices[i]))
                    {
                        // 移除
                        connectingDevices.RemoveAt(i);
                        continue;
                    }

                }
                i++;
            }


            if (usbPnpEntityList != null && usbPnpEntityList.Count > 0)
            {
                // Builds a summary of the form serial-vid-[name:service:status]..., using the
                // description when an entity's name is empty.
                StringBuilder builder = new StringBuilder();
                if (!string.IsNullOrEmpty(serialNumber))
                {
                    builder.Append(serialNumber);
                    builder.Append("-");
                }
                if (!string.IsNullOrEmpty(vid))
                {
                    builder.Append(vid);
                    builder.Append("-");
                }
                foreach (var item in usbPnpEntityList)
                {
                    builder.Append("[");
                    builder.Append(!string.IsNullOrEmpty(item.Name) ? item.Name : item.Description);
                    builder.Append(":");
                    builder.Append(item.Service);
                    builder.Append(":");
                    builder.Append(item.Status);
                    builder.Append("]");
                }
            }

            // Each remaining device is checked in turn on this thread, so one slow adb query
            // delays the next device.
            for (int i = 0; i < connectingDevices.Count(); i++)
            {
                // 检查设备是否存在 进入debug模式
                checkDeviceUsbModel(usbPnpEntityList, connectingDevices[i]);
            }


        }


        /// <summary>
        /// 查询 Android 驱动
        /// 目前只查询 winusb
        /// 想将 华为 ，小米，三星 等设备枚举出来
        /// </summary>
        /// <param name="usbPnpEntityList"></param>
        /// <returns></returns>
        private UsbPnPEntityInfo FindWinUsbPnPEntityInfo(List<UsbPnPEntityInfo> usbPnpEntityList)
        {

            // Returns the first entity whose service is winusb or whose name contains adb, or null
            // when none does.
            UsbPnPEntityInfo usbpnp = null;

            foreach (var item in usbPnpEntityList)
            {
                string service = !string.IsNullOrEmpty(item.Service) ? item.Service.ToLower() : "";
                string name = !string.IsNullOrEmpty(item.Name) ? item.Name.ToLower() : "";
                if (service == "winusb" || name.Contains("adb"))
                {
                    // 存在winusnb 驱动
                    usbpnp = item;
                    break;
                }
            }

            return usbpnp;
        }



        private void checkDeviceUsbModel(List<UsbPnPEntityInfo> usbPnpEntityList, UsbDeviceInfo dynaUSBInfo)
        {

            // adb devce是否存在

            string serialNumber = dynaUSBInfo.Serialnumber;
            string vid = dynaUSBInfo.Vid;
            string pid = dynaUSBInfo.Pid;
            string errorMessage = "";
            // A false result means adb did not list the serial. An unauthorized or offline device
            // still counts as found.
            bool isSuccessOk = GetAdbDeviceStatus(serialNumber, vid, pid, ref errorMessage);

            if (!isSuccessOk)
            {
                string vendor = "";
                // Example: "USB\VID_1A2B&PID_0001" is reported as "VID_1A2B", while a value
                // without the token is passed on unchanged.
                Match match = Regex.Match(vid, @"VID_[0-9|A-F]{4}");
                if (match.Success)
                {
                    vendor = match.Value;
                }
                else
                {
                    vendor = vid;
                }


                NormalConnectErrorEvent?.Invoke(serialNumber, vendor);
            }
        }

        /// <summary>
        /// 尝试开启debug模式
        /// 尝试安装对应的驱动
        /// </summary>
        /// <param name="usbPnpEntityList"></param>
        /// <param name="dynaUSBInfo"></param>
        /// <param name="deviceCount"></param>
        private void checkDeviceUsbModel(List<UsbPnPEntityInfo> usbPnpEntityList, UsbDeviceInfo dynaUSBInfo, int deviceCount)
        {
            string serialNumber = dynaUSBInfo.Serialnumber;
            string vid = dynaUSBInfo.Vid;
            string pid = dynaUSBInfo.Pid;
            string errorMessage = "";

            // Runs the same adb check as the two-argument overload, then follows with driver
            // repair steps when that check fails.
            bool isSuccessOk = GetAdbDeviceStatus(serialNumber, vid, pid, ref errorMessage);

            if (!isSuccessOk)
            {
                string vendor = "";
                Match match = Regex.Match(vid, @"VID_[0-9|A-F]{4}");
                if (match.Success)
                {
                    vendor = match.Value;
                }
                else
                {
                    vendor = vid;
                }

                // A winusb or adb-named entity means a driver is bound. Without one, the registry
                // is consulted first.
                UsbPnPEntityInfo winUsbPnPEntityInfo = FindWinUsbPnPEntityInfo(usbPnpEntityList);
                if (winUsbPnPEntityInfo == null)
                {

                    // 从3.6s 获取手机供应商
                    int statusReg = WinUSBRegistry.GetWinUSBRegistryData(vid, usbPnpEntityList);
                    // Status 0 opens debug mode, reports the device as disconnected and stops. Any
                    // other status stops only when the debug request returns false.
                    if (statusReg == 0)
                    {

                        // 手机模式下 不触发，取消默认手机关闭
                        OpenDeviceDebugModel(serialNumber, vid, false, false);
                        DeviceDisconnectEvent(dynaUSBInfo);
                        return;
                    }
                    else
                    {
                        bool status = OpenDeviceDebugModel(serialNumber, vid, false, false);
                        if (!status)
                        {
                            // 手机断开了
                            return;
                        }
                    }

                }


                // For a winusb entity reporting "OK", adb is asked up to three more times before a
                // reinstall is requested.
                bool isInstallDrive = false;

                // 存在winusb
                if (winUsbPnPEntityInfo != null && winUsbPnPEntityInfo.Status == "OK")
                {

                    // 安装通用驱动成功， 执行open debug 等手机确认安装通用驱动
                    // 尝试获取设备信息

                    for (int i = 0; i < 3; i++)
                    {
                        isSuccessOk = GetAdbDeviceStatus(serialNumber, vid, pid, ref errorMessage);
                        if (isSuccessOk)
                        {
                            break;
                        }
                    }

                    if (!isSuccessOk)
                    {
                        // 不能正常链接，
                        // devcice 不存在 表面驱动存在 运行异常
                        isInstallDrive = true;
                    }

                }
                else
                {

                    // Reached with no driver entity, or with one not reporting "OK". With no
                    // entity, the request counter is used; an entity that is not OK is uninstalled
                    // and the universal driver is requested.
                    if (winUsbPnPEntityInfo == null)
                    {
                        // 手机没有任何驱动，安装驱动 时而 通用 时而厂家实体

                        CheckMobileDriverStatus(usbPnpEntityList);

                        int count = 0;
                        // Example: on the first visit of a serial, 0 is stored and the vendor
                        // driver is requested with isUniversal false. The counter then becomes 1,
                        // so the next visit asks for the universal driver.
                        if (driverCaches.ContainsKey(serialNumber))
                        {
                            count = driverCaches[serialNumber];
                        }
                        else
                        {
                            driverCaches.Add(serialNumber, count);
                        }

                        if (InstallADBDriveEvent != null)
                        {
                            if (count == 0)
                            {
                                InstallADBDriveEvent(serialNumber, vendor, false);
                            }
                            else
                            {
                                InstallADBDriveEvent(serialNumber, vendor, true);
                            }
                        }

                        if (driverCaches.ContainsKey(serialNumber))
                        {
                            driverCaches[serialNumber] = count + 1;
                        }


                        return;
                    }

                    // 实体安装不正常,
                    // 卸载驱动设备
                    UsbCore.UninstallDevice(winUsbPnPEntityInfo.PNPDeviceID);

                    isInstallDrive = true;
                }



                // 尝试安装驱动
                if (isInstallDrive)
                {
                    InstallADBDriveEvent?.Invoke(serialNumber, vendor, true);
                }


            }

        }

        /// <summary>
        /// True when no dg_ssudbus entity exists or when that entity reports "OK". The service
        /// comparison is exact and case-sensitive.
        /// </summary>
        private bool CheckMobileDriverStatus(List<UsbPnPEntityInfo> usbPnpEntityList)
        {
            UsbPnPEntityInfo entityInfo = usbPnpEntityList.Find(u => u.Service == "dg_ssudbus");

            if (entityInfo != null)
            {
                if (entityInfo.Status == "OK")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// 检查 Adb设备的状态 
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="VID"></param>
        /// <param name="PID"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool GetAdbDeviceStatus(string serialNumber, string VID, string PID, ref string errorMessage)
        {
            bool statueResult = false;
            List<AdbConnectDeviceModel> connectDevices = null;
            errorMessage = "";

            // A null or empty first answer returns false at once, without retrying.
            connectDevices = AdbHelper.getConnectDevices(VID, null, ref errorMessage);
            if (connectDevices != null && connectDevices.Count > 0)
            {
                // 检查驱动
                int time_out = 200;
                AdbConnectDeviceModel deviceModel = null;
                // The counter drops on every query, so a query that keeps returning null ends the
                // loop too.
                while (deviceModel == null && time_out > 0)
                {
                    connectDevices = AdbHelper.getConnectDevices(VID, null, ref errorMessage);
                    if (connectDevices != null)
                    {
                        // Serials are compared case-insensitively.
                        deviceModel = connectDevices.Find(c => c.SerialNumber.ToLower() == serialNumber.ToLower());
                        // statueResult records whether the serial was found, not whether the
                        // device is online.
                        statueResult = ((deviceModel != null));
                    }
                    time_out--;
                }


                if (statueResult && deviceModel != null)
                {
                    // Online raises DeviceConnectEvent. Unauthorized or Unknow asks for debug mode
                    // and, on success, schedules a new scan of this device on another thread. Any
                    // other status raises DeviceOffLineEvent.
                    if ((deviceModel.Status == DeviceStatus.Online))
                    {
                        DeviceConnectEvent?.Invoke(deviceModel.SerialNumber, VID);
                    }
                    else if (deviceModel.Status == DeviceStatus.Unauthorized || deviceModel.Status == DeviceStatus.Unknow)
                    {
                        // 循环检查连接状态
                        bool isSeccess = OpenDeviceDebugModel(deviceModel.SerialNumber, VID, true, false);

                        if (isSeccess)
                        {
                            WaitDeviceConnected(VID, PID, deviceModel.SerialNumber);
                        }
                    }
                    else
                    {
                        DeviceOffLineEvent?.Invoke(deviceModel.SerialNumber, VID);
                        
                        System.Diagnostics.Trace.TraceInformation(serialNumber + " device offline!");
                    }
                }


            }


            return statueResult;
        }

        /// <summary>
        /// 尝试打开对应USBDebug模式
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="VPID"></param>
        private bool OpenDeviceDebugModel(string serialNumber, string VPID, bool isUnauthorized, bool isCheckDrive)
        {
            // Without subscribers nothing happens and false is returned.
            bool status = false;
            if (OpenDebugModelEvent != null)
            {
                if (isUnauthorized)
                {
                    // For an unauthorized device, the adb server is killed and restarted on its
                    // own thread while the event runs on the caller's thread, so the handler does
                    // not wait for the restart.
                    Thread task = new Thread(() =>
                    {
                        AdbHelper.KillAdbServer(serialNumber);
                        AdbHelper.StartAdbServer(serialNumber);

                    });
                    task.Name = "StartAdbServer";
                    task.Start();
                }

                status = OpenDebugModelEvent(serialNumber, VPID, isUnauthorized, isCheckDrive);


            }

            return status;
        }
    }
}
