/*
 * Drives the adb.exe in the tools folder to list devices, recover a stuck adb server, read SIM and
 * screen state, and install, start, stop and probe an app on a device. Each public method resolves
 * adb.exe through getadbPath on every call and runs it through one of two startcmd overloads.
 * Those overloads return the captured standard output, or an empty string, and callers parse that
 * text with substring checks. Failures show up as empty results, false, or short string codes such
 * as "0000", "0001" and "0025". CommonHelper supplies the tools folder: the DeviceToolsFolder app
 * setting if set, otherwise the application startup folder.
 */
using Core.AndroidSupport.ApkTool;
using Core.AndroidSupport.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Utilities;

namespace Core.AndroidSupport.AdbTool
{
    /// <summary>
    /// The only mutable state is _waitDeviceTime; every other member works from its arguments, the
    /// constants below and ApkHelper's static values.
    /// </summary>
    public static class AdbHelper
    {
        /// <summary>
        /// const pramaeter
        /// </summary>
        private const int service_port = 53518;

        /// <summary>
        /// Timeout in milliseconds for the serial-specific query in GetAdbDevices. GetAdbDevices
        /// sets it back to 4000 after each such call, so a larger value set by a caller lasts for
        /// one query only.
        /// </summary>
        private static int _waitDeviceTime = 4000;

        /// <summary>
        /// 等待设备的时间（毫秒）
        /// </summary>
        public static int WaitDeviceTime
        {
            get { return _waitDeviceTime; }
            set { _waitDeviceTime = value; }
        }

        //<!-- adb操作命令 -->
        private const string find_device = "devices";
        /// <summary>
        /// The device prints one "package:&lt;name&gt;" row per installed package;
        /// CheckIfAppInstalled matches those rows exactly and WaitCheckAndroidAPKs returns them
        /// unparsed.
        /// </summary>
        private const string shell_packages = "-s {0} shell pm list packages";
        //获取设备 packageName
        private const string shell_package_info = "-s {0} shell dumpsys package {1}";
        //获取设备当前运行的服务（service_services.txt）
        private const string shell_services = "-s {0} shell dumpsys activity services";
        //获取设备当前运行的进程（processes.txt）
        private const string shell_process = "-s {0} shell dumpsys activity processes";
        //获取设备当前运行的activity.txt
        private const string shell_activities = "-s {0} shell dumpsys activtiy activities";
        //判断当前前台界面
        private const string shell_focusApk = "-s {0} shell dumpsys activity | grep mFocusedActivity";
        //获取设备版本信息
        private const string shell_deviceInfo = "-s {0} shell dumpsys package";
        //===================
        private const string shell_installapp = "-s {0} install -r {1}";
        //adb -s <设备序列号> install -s example.apk 安装到SDcard
        private const string shell_installapp_sdcard = "-s {0} install -s {1}";
        /// <summary>
        /// Used with ApkHelper.Manifest_PageName by UnInstallApp, which judges success by "Success"
        /// in the output.
        /// </summary>
        private const string shell_uninstallapp = "-s {0} uninstall {1}";
        private const string shell_rmapk = "-s {0} shell rm system/app/{1}/{2}";
        /// <summary>
        /// screencap runs in the device shell, so the path is on the device and the image is
        /// written there, not on this machine.
        /// </summary>
        private const string shell_screenShot = "-s {0} shell screencap {1}";
        //获取apk详细信息的获取（获取权限信息，包名信息等～）
        private const string shell_getApkInfo = "-s {0} shell dumpsys package {1}";
        
        //解锁屏幕 adb shell input keyevent 26
        private const string shell_keyevent = "-s {0} shell input keyevent 26";

        //查看运行程序
        private const string shell_ps = "-s {0} shell ps";
        //判断app是否正在运行
        private const string shell_pidof = "-s {0} shell pidof {1}";
        //判断屏幕关闭还是打开
        private const string shell_power = "-s {0} shell dumpsys power";
        //adb shell getprop gsm.sim.state
        //收集数据
        private const string shell_check_simcard_state = "-s {0} shell getprop gsm.sim.state";

        /// <summary>
        /// 是否有卡
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static bool IsHasSimcard(string serialNumber)
        {
            // A value such as "ABSENT,READY" returns true, because any occurrence of READY or
            // LOADED in the output counts.
            string exePath = getadbPath();
            // A missing adb.exe or an empty serial returns false without running anything.
            if (string.IsNullOrEmpty(exePath) || string.IsNullOrEmpty(serialNumber))
            {
                return false;
            }
            else
            {
                string result = startcmd(exePath, string.Format(shell_check_simcard_state, serialNumber));
                if (!string.IsNullOrEmpty(result))
                {
                    if (result.Contains("READY") || result.Contains("LOADED"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Query Devices should use find_device This means that adb Core the device very time
        /// </summary>
        /// <returns></returns>
        public static string GetAdbDevices(string serialNumber = null)
        {
            // Returns null only when adb.exe is missing; a run that captures nothing gives an
            // empty string, which getConnectDevices treats the same as null.
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                return null;
            }
            string result = "";
            if (!string.IsNullOrEmpty(serialNumber))
            {
                // wait-for-device blocks until that serial is reachable, so the call is bounded by
                // WaitDeviceTime and the adb process is killed when that time runs out.
                result = startcmd(exePath, "-s " + serialNumber + " wait-for-device devices", WaitDeviceTime);
                // Restored to the default so that a one-off longer wait does not carry over to
                // later calls.
                WaitDeviceTime = 4000;
            }
            else
            {
                // The plain listing gets a fixed 20000 ms limit rather than WaitDeviceTime.
                result = startcmd(exePath, find_device, 20000);
            }
            return result;
        }

        /// <summary>server失败修复
        /// 
        /// </summary>
        /// <returns></returns>
        public static List<AdbConnectDeviceModel> getConnectDevices(string VPID,string serialNumber, ref  string errorCode)
        {
            // Cleared first, so errorCode is non-empty only when a recovery path below fails and
            // has text to report.
            errorCode = "";
            ADBUsbTool tool = new ADBUsbTool();
            // CheckADBVenderRecord runs with VPID before any adb command is issued.
            tool.CheckADBVenderRecord(VPID);

            //开启祸端口
            string result = GetAdbDevices(serialNumber);
            // Null or empty output returns null and leaves errorCode empty.
            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            // This text in the lowercased output means the server did not answer; KillAdbPort
            // deals with whatever holds the port before the server is restarted.
            if (result.ToLower().Contains("adb server didn't ack"))
            {//杀端口
                result = KillAdbPort();
                // KillAdbPort's "0000" leads to one kill-and-start cycle and one fresh listing.
                // The parsed list is returned even if it is empty, and errorCode stays empty.
                if (result == "0000")
                {
                    KillAdbServer();
                    StartAdbServer();
                    result = GetAdbDevices(serialNumber);
                    return createDevices(result);
                }
                else
                {
                    // "0001" means adb.exe is missing or no port text was found, and it is not
                    // reported; any other value from KillPort is passed out as errorCode.
                    if (result != "0001")
                    {
                        errorCode = result;
                    }
                    return null;
                }
            }
            else
            {
                // createDevices returns an empty list, not null, when the listing has no device
                // rows, for example only the "List of devices attached" header.
                List<AdbConnectDeviceModel> devices = createDevices(result);
                if (devices == null || devices.Count == 0)
                {
                    //adb offline
                    KillAdbServer();
                    StartAdbServer();
                    result = GetAdbDevices(serialNumber);
                    devices = createDevices(result);
                    if (devices == null || devices.Count == 0)
                    {
                        errorCode = result;
                    }
                }
                return devices;
            }
        }

        /// <summary>
        /// 杀adb Port
        /// </summary>
        /// <returns></returns>
        private static string KillAdbPort()
        {
            //1 5037端口被占用
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                return "0001";
            }
            // nodaemon server runs the server in the foreground. Output such as "cannot bind
            // 'tcp:5037'\r\n" is reduced by the replacements below to "5037", which is passed to
            // KillPort.
            string result = startcmd(exePath, "nodaemon server");
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Contains("tcp"))
                {
                    result = result.Replace("cannot bind 'tcp:", "").Replace("'\r\n", "").Replace("Output:[", "").Replace("]", "");
                    KillPort p = new KillPort();
                    // KillPort's return value is passed through unchanged; getConnectDevices
                    // treats "0000" as success.
                    return p.FindADBPortProcess(result);
                }
            }
            // Output without "tcp" gets the same "0001" as a missing adb.exe.
            return "0001";
        }

        /// <summary>
        /// Create Device Info
        /// </summary>
        /// <param name="adbResult"></param>
        /// <returns></returns>
        private static List<AdbConnectDeviceModel> createDevices(string adbResult)
        {
            // Returns null for empty input; otherwise it returns a list, which may be empty.
            if (string.IsNullOrEmpty(adbResult))
            {
                return null;
            }
            // Rows are split on CRLF only, and empty rows are dropped.
            string[] strDevices = adbResult.Split((new string[] { "\r\n" }), StringSplitOptions.RemoveEmptyEntries);
            if (strDevices.Length == 0)
            {
                return null;
            }

            List<AdbConnectDeviceModel> list = new List<AdbConnectDeviceModel>();
            for (var i = 0; i < strDevices.Length; i++)
            {
                if (!string.IsNullOrEmpty(strDevices[i]))
                {
                    string strStats = strDevices[i].Trim().ToLower();
                    // The header has to be skipped here because it contains "device" and would
                    // otherwise pass the state filter below.
                    if (!strStats.Contains("list of devices attached"))
                    {
                        //判断
                        if (strStats.Contains("device") == true || strStats.Contains("unauthorized") == true || strStats.Contains("offline") == true
                            || strStats.Contains("unknow") == true)
                        {
                            // A row such as "emulator-5554\tdevice" splits on tabs and spaces into
                            // ["emulator-5554", "device"].
                            string[] arraySerNumberStatus = strDevices[i].Split(new string[] { "\t", " " }, StringSplitOptions.RemoveEmptyEntries);
                            if (arraySerNumberStatus != null && arraySerNumberStatus.Length > 0)
                            {
                                // Holds the index of the first token that is exactly a state word,
                                // and stays 0 when there is none.
                                int count = 0;
                                for (int j = 0; j < arraySerNumberStatus.Count(); j++)
                                {
                                    if (arraySerNumberStatus[j].Trim().ToLower() == "device" || arraySerNumberStatus[j].Trim().ToLower() == "unauthorized" || arraySerNumberStatus[j].Trim().ToLower() == "offline" || arraySerNumberStatus[j].Trim().ToLower() == "unknow")
                                    {
                                        count = j;
                                        break;
                                    }
                                }
                                // Index 0 means there is no exact state word, or nothing stands
                                // before the state, so the row is skipped. Otherwise the token
                                // just before the state is the serial; in the example, count 1
                                // gives "emulator-5554".
                                if (count > 0)
                                {
                                    //serialNumber
                                    string serNumber = arraySerNumberStatus[count - 1];
                                    //serialNumber STATUS
                                    AdbConnectDeviceModel d = createDevice(arraySerNumberStatus[count], serNumber);

                                    list.Add(d);
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        //adb.exe usb
        public static void RestartListeningOnADB()
        {
            // The output of adb usb is discarded, and a missing adb.exe makes this a no-op.
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                return;
            }
            startcmd(exePath, "usb");
        }
        /// <summary>
        /// 创建Device
        /// </summary>
        /// <param name="singleDeviceStatus"></param>
        /// <param name="serNumber"></param>
        /// <returns></returns>
        private static AdbConnectDeviceModel createDevice(string singleDeviceStatus, string serNumber)
        {
            // Unknow stays for any other word, including "unknow", which createDevices also
            // accepts.
            var deviceStatus = DeviceStatus.Unknow;
            // Compared in lowercase, so "DEVICE" and "device" both map to Online.
            switch (singleDeviceStatus.ToLower())
            {
                case "device":
                    deviceStatus = DeviceStatus.Online;
                    break;
                case "offline":
                    deviceStatus = DeviceStatus.Offline;
                    break;
                case "unauthorized":
                    deviceStatus = DeviceStatus.Unauthorized;
                    break;
            }
            // Trim removes any whitespace still left on the serial token.
            AdbConnectDeviceModel device = new AdbConnectDeviceModel()
            {
                SerialNumber = serNumber.Trim(),
                Status = deviceStatus
            };
            return device;
        }

        /// <summary>
        /// 检查设备上正在运行的进程是否有 packname
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static bool CheckAPKIsRunning(string serialNumber)
        {
            // pidof prints a process id when the package is running, so any output counts as
            // running. Empty output falls through to the ps scan.
            string cmdResult = cmdAdb(string.Format(shell_pidof, serialNumber, ApkHelper.Manifest_PageName));
            if (!string.IsNullOrEmpty(cmdResult))
            {
                return true;
            }
            //adb -s <serialNumber> shell ps
            cmdResult = cmdAdb(string.Format(shell_ps, serialNumber));
            if (!string.IsNullOrEmpty(cmdResult))
            {
                // ps output is split on "\r\r". Any piece that contains Manifest_PageName as a
                // substring counts, so a longer package name that starts with it also matches.
                string[] result = cmdResult.Split(new string[] { "\r\r" }, StringSplitOptions.RemoveEmptyEntries);
                if (result != null && result.Length > 0)
                {
                    string find = result.ToList().Find(r => r.Contains(ApkHelper.Manifest_PageName));
                    if (!string.IsNullOrEmpty(find))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断屏幕显示程序是否是 服务端
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static bool ChekeApkIsFrontDesk(string serialNumber)
        {
            bool result = false;
            // With no local shell involved, the "| grep" part is passed inside adb's argument
            // string, so the filter runs in the device shell and only mFocusedActivity lines come
            // back.
            string cmdResult = cmdAdb(string.Format(shell_focusApk, serialNumber));
            if (!string.IsNullOrEmpty(cmdResult))
            {
                string[] data = cmdResult.Split(new string[] { "\r\r" }, StringSplitOptions.RemoveEmptyEntries);
                if (data != null && data.Length > 0)
                {
                    // True when any piece names Manifest_PageName; with no output the result stays
                    // false.
                    string find = data.ToList().Find(r => r.Contains(ApkHelper.Manifest_PageName));
                    if (!string.IsNullOrEmpty(find))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取屏幕状态 0开 1 关 -1未知
        /// </summary>
        /// <param name="serialNumber"></param>
        public static int GetDisplayPowerState(string serialNumber)
        {
            // Returns -1 for a missing adb.exe or serial, and also when no "Display Power" piece
            // is found or that piece ends with neither word.
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath) || string.IsNullOrEmpty(serialNumber))
            {
                return -1;
            }
            int displayStatus = -1;//0-screen on 1-screen off -1 unknow
            string result = startcmd(exePath, string.Format(shell_power, serialNumber));
            if (!string.IsNullOrEmpty(result))
            {
                string[] resultList = result.Split(new string[] { "\r\r" }, StringSplitOptions.RemoveEmptyEntries);
                if (resultList != null && resultList.Count() > 0)
                {
                    // The first piece that contains "Display Power" decides. Ending in "OFF", as
                    // in "Display Power: state=OFF", gives 1; ending in "ON" gives 0.
                    string findItem = resultList.ToList().Find(a => a.Contains("Display Power"));
                    if (!string.IsNullOrEmpty(findItem))
                    {
                        if (findItem.EndsWith("OFF"))
                        {
                            displayStatus = 1;
                        }
                        else if (findItem.EndsWith("ON"))
                        {
                            displayStatus = 0;
                        }
                    }
                }
            }
            return displayStatus;
        }

        /// <summary>
        /// Kill ADB server
        /// </summary>
        public static void KillAdbServer(string serialNumber = null)
        {
            // With a serial, AdbCode.Adb_KillServer is formatted with it; without one,
            // AdbCode.Adb_KillServerNoSerialNumber runs. The output is ignored.
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                return;
            }
            if (string.IsNullOrEmpty(serialNumber))
            {
                startcmd(exePath, AdbCode.Adb_KillServerNoSerialNumber);
            }
            else
            {
                startcmd(exePath, string.Format(AdbCode.Adb_KillServer, serialNumber));
            }
        }
        /// <summary>
        /// Start ADB service
        /// </summary>
        public static void StartAdbServer(string serialNumber = null)
        {
            // Chooses the command the same way KillAdbServer does, from AdbCode.Adb_StartServer or
            // its serial-free form; the output is ignored.
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                return;
            }
            if (string.IsNullOrEmpty(serialNumber))
            {
                startcmd(exePath, AdbCode.Adb_StartServerNoSerialNumber);
            }
            else
            {
                startcmd(exePath, string.Format(AdbCode.Adb_StartServer, serialNumber));
            }
        }
        public static bool WaitForDevice(string serialNumber)
        {
            // The wait-for-device call uses the untimed startcmd, so this method blocks until adb
            // exits; only the listing that follows decides the result.
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                return false;
            }
            startcmd(exePath, string.Format(AdbCode.Adb_WaitForDevice, serialNumber));

            string result = startcmd(exePath, find_device);
            if (string.IsNullOrEmpty(result))
            {
                return false;
            }
            List<AdbConnectDeviceModel> connResult = createDevices(result);
            // True only when the listing has that serial, compared case-insensitively, in the
            // Online state; unauthorized or offline rows give false.
            if (connResult != null && connResult.Count > 0 && connResult.Exists(d => d.SerialNumber.ToLower() == serialNumber.ToLower() && d.Status == DeviceStatus.Online))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 接受读取图片内容
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool ScreenShot(string serialNumber, string path)
        {
            // Success means screencap printed nothing to standard output. Any printed text, such
            // as an error message, gives false, and so does a missing adb.exe.
            string exePath = getadbPath();
            if (!string.IsNullOrEmpty(exePath))
            {
                string result = startcmd(exePath, string.Format(shell_screenShot, serialNumber, path));
                if (result == "")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        //删除adb进程
        public static void KillAdbProcess()
        {
            try
            {
                // Processes whose names contain "adb" are narrowed to those whose main module ends
                // in "adb.exe", in any folder. An adb.exe that belongs to another tool is
                // therefore killed as well.
                var adbProcess = Process.GetProcesses().Where(p => p.ProcessName.Contains("adb"));
                if (adbProcess != null && adbProcess.Count() > 0)
                {
                    foreach (var process in adbProcess)
                    {
                        if (process.MainModule.FileName.EndsWith("adb.exe"))
                        {
                            process.Kill();
                        }
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// 删除指定程序进程防止卡死
        /// </summary>
        public static void KillTaskProcess(string processName)
        {
            try
            {
                // Double quotes are stripped so the name stays a single quoted /im argument. /f
                // forces termination, /t also ends child processes, and a null name becomes an
                // empty image name.
                string strCmd = string.Format("/f /t /im \"{0}\"", (processName ?? "").Replace("\"", ""));
                using (Process p = new Process())
                {
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.FileName = "taskkill.exe";
                    p.StartInfo.Arguments = strCmd;
                    p.StartInfo.UseShellExecute = false;//关闭Shell的使用
                    p.StartInfo.CreateNoWindow = true;//不显示窗口
                    p.StartInfo.RedirectStandardOutput = true;//重定向输出
                    p.StartInfo.RedirectStandardInput = true;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.Start();
                    // Close releases the handle without waiting, so taskkill may still be running
                    // when this method returns.
                    p.Close();
                }
            }
            catch (Exception ex) { }
        }


        //获取设备安装的apk详细信息
        public static void GetDeviceAPKInfo(string serialNumber)
        {
            string getAPK = cmdAdb(string.Format(shell_getApkInfo, serialNumber, ApkHelper.Manifest_PageName));
        }


        /// <summary>
        /// 0000 需要安装 0001 未找到设备 0002 已安装 0003 版本过低
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static string CheckIfAppInstalled(string serialNumber)
        {
            // The FtpServiceAPK check runs only while PackageName is empty; PackageName and
            // VersionName are read after it.
            if (string.IsNullOrEmpty(ApkHelper.PackageName))
            {
                ApkHelper.CheckApkAvailable(ApkEnum.FtpServiceAPK);
            }
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                // "0001" covers three cases here: a missing adb.exe, no output from pm, and output
                // that has no rows.
                return "0001";
            }
            string result = startcmd(exePath, string.Format(shell_packages, serialNumber));
            if (!string.IsNullOrEmpty(result))
            {
                // Splitting on CR and LF separately drops the empty pieces, so CRLF and CRCRLF
                // line ends both yield clean "package:<name>" rows.
                string[] resultList = result.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (resultList != null && resultList.Length > 0)
                {
                    List<string> countPackname = resultList.ToList();
                    var findName = ("package:" + ApkHelper.PackageName);
                    // This is an exact row match, so a package whose name only starts with
                    // PackageName is not taken as installed.
                    bool hasFind = countPackname.Exists(s => s == findName);
                    if (!hasFind)
                    {
                        return "0000";
                    }
                    else
                    {//获取
                        // If dumpsys prints nothing, the installed copy is taken as current and
                        // "0002" is returned.
                        string resultDevice = startcmd(exePath, string.Format(shell_package_info, serialNumber, ApkHelper.PackageName));
                        if (string.IsNullOrEmpty(resultDevice))
                        {
                            return "0002";
                        }
                        try
                        {
                            string deviceVersionName = GetAPKVersionName(resultDevice);
                            if (!string.IsNullOrEmpty(deviceVersionName) && !string.IsNullOrEmpty(ApkHelper.VersionName))
                            {
                                // System.Version needs two to four dotted numeric parts. Device
                                // "1.2.0" against APK "1.3.0" compares 1.3.0 > 1.2.0 and gives
                                // "0003", and "1.10" counts as newer than "1.2". A name such as
                                // "1.2-beta" throws, and the catch returns "0002".
                                System.Version v_d = new Version(deviceVersionName);
                                System.Version v_apk = new Version(ApkHelper.VersionName);
                                // Equal versions, or a device copy newer than the APK, return
                                // "0002".
                                if (v_apk > v_d)
                                {//update
                                    return "0003";
                                }
                                else
                                {//ok
                                    return "0002";
                                }
                            }
                            else
                            {
                                return "0002";
                            }
                        }
                        catch (Exception ex) { return "0002"; };
                    }

                }
                else
                {
                    return "0001";
                }
            }
            else
            {
                return "0001";
            }
        }

        //获取 android版本
        private static string GetAPKVersionName(string apkData)
        {
            // Searches only after the first "Packages:" marker, which must sit past position 0.
            // The first later row containing versionName wins, so "    versionName=2.1.0" becomes
            // "2.1.0"; if either is absent the result is an empty string.
            string versionName = "";
            string packageFlag = "Packages:";
            int index = apkData.IndexOf(packageFlag);
            if (index > 0)
            {
                int length = index + packageFlag.Length;
                string finalData = apkData.Substring(length, apkData.Length - length);
                if (!string.IsNullOrEmpty(finalData))
                {
                    // Rows are split on CRLF; CheckIfAppInstalled turns an empty result from here
                    // into "0002".
                    string[] getVersion = finalData.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (getVersion != null && getVersion.Count() > 0)
                    {
                        foreach (string item in getVersion)
                        {
                            if (item.Contains("versionName"))
                            {
                                versionName = item.Trim().Replace("versionName=", "");
                                break;
                            }
                        }
                    }
                }
            }
            return versionName;
        }

        /// <summary>
        /// 唤醒屏幕
        /// </summary>
        /// <param name="serialNumber"></param>
        public static void Wakeupscreen(string serialNumber)
        {
            // Key event 26 is the power key, which toggles the screen, so it is sent only when the
            // state reads off (1). On (0) and unknown (-1) send nothing.
            int disStatus = GetDisplayPowerState(serialNumber);
            if (disStatus == 1)
            {//关屏
                cmdAdb(string.Format(shell_keyevent, serialNumber));
            }
        }

        public static string InstallApp(string serialNumber)
        {
            // The unfiltered listing must contain the serial as a case-insensitive substring. Null
            // (adb.exe missing) or a listing without the serial gives "0025", while an empty
            // listing passes this check.
            var adbResult = GetAdbDevices();
            if ((adbResult == null) || (!string.IsNullOrEmpty(adbResult) && !adbResult.ToLower().Contains(serialNumber.ToLower())))
            {
                return "0025"; //adb伪杀
            }

            Wakeupscreen(serialNumber);


            // install -r replaces any existing copy of ApkHelper.FtpService_ApkName; empty output
            // returns "DEFAULT".
            string response = cmdAdb(string.Format(shell_installapp, serialNumber, ApkHelper.FtpService_ApkName));
            if (string.IsNullOrEmpty(response))
            {
                return "DEFAULT";
            }
            if (response.Contains("Success"))
            {
                return "0000";//installed app successed
            }
            else
            {
                // Failure text is reduced to its code, for example
                // "INSTALL_FAILED_INSUFFICIENT_STORAGE". INSTALL_FAILED_USER_RESTRICTED is
                // returned at once without retrying, "-99" becomes "DEFAULT", and any other code
                // triggers one retry with install -s.
                string errorCode = GetInstallAPKFailedError(response);
                //Failure INSTALL_FAILED_USER_RESTRICTED or otherError
                if (errorCode != "INSTALL_FAILED_USER_RESTRICTED")
                {
                    if (errorCode != "-99")
                    {
                        //adb -s <设备序列号> install -s example.apk 安装到SDcard
                        response = cmdAdb(string.Format(shell_installapp_sdcard, serialNumber, ApkHelper.FtpService_ApkName));
                        // An empty second response lacks "Success", and GetInstallAPKFailedError
                        // maps it to "DEFAULT".
                        if (response.Contains("Success"))
                        {
                            return "0000";//installed app successed
                        }
                        else
                        {
                            errorCode = GetInstallAPKFailedError(response);
                        }
                    }
                    else
                    {
                        errorCode = "DEFAULT";
                    }
                }
                return errorCode;
            }
        }

        /// <summary>
        /// Same flow and return codes as the overload above, but it installs the file at apkPath
        /// instead of ApkHelper.FtpService_ApkName.
        /// </summary>
        public static string InstallApp(string serialNumber, string apkPath)
        {
            var adbResult = GetAdbDevices();
            if ((adbResult == null) || (!string.IsNullOrEmpty(adbResult) && !adbResult.ToLower().Contains(serialNumber.ToLower())))
            {
                return "0025"; //adb伪杀
            }

            Wakeupscreen(serialNumber);

            string response = cmdAdb(string.Format(shell_installapp, serialNumber, apkPath));
            if (string.IsNullOrEmpty(response))
            {
                return "DEFAULT";
            }
            if (response.Contains("Success"))
            {
                return "0000";//installed app successed
            }
            else
            {
                string errorCode = GetInstallAPKFailedError(response);
                //Failure INSTALL_FAILED_USER_RESTRICTED or otherError
                if (errorCode != "INSTALL_FAILED_USER_RESTRICTED")
                {
                    if (errorCode != "-99")
                    {
                        //adb -s <设备序列号> install -s example.apk 安装到SDcard
                        response = cmdAdb(string.Format(shell_installapp_sdcard, serialNumber, apkPath));
                        if (response.Contains("Success"))
                        {
                            return "0000";//installed app successed
                        }
                        else
                        {
                            errorCode = GetInstallAPKFailedError(response);
                        }
                    }
                    else
                    {
                        errorCode = "DEFAULT";
                    }
                }
                return errorCode;
            }
        }

        //安装错误结果
        //Failure [INSTALL_FAILED_ALREADY_EXISTS]
        //Failure INSTALL_FAILED_USER_RESTRICTED
        //Failure [INSTALL_FAILED_INSUFFICIENT_STORAGE]
        private static string GetInstallAPKFailedError(string installResult)
        {
            // Returns the text after the first "Failure", with CR, LF and brackets removed and the
            // ends trimmed, or "DEFAULT" when nothing is left. "Failure" is used only when it
            // appears after position 0.
            string error = "";
            string findFrom = "Failure";
            int index = installResult.IndexOf(findFrom);
            if (index > 0)
            {
                //Failure INSTALL_FAILED_USER_RESTRICTED [INSTALL_FAILED_USER_RESTRICTED]
                //INSTALL_FAILED_USER_RESTRICTED ErrorCode: -15]
                //Failure [INSTALL_FAILED_INSUFFICIENT_STORAGE]
                try
                {
                    // For "...Failure INSTALL_FAILED_USER_RESTRICTED ErrorCode: -15]", the tail is
                    // cut before ErrorCode, which leaves "INSTALL_FAILED_USER_RESTRICTED" after
                    // trimming.
                    int length = index + findFrom.Length;
                    error = installResult.Substring(length, installResult.Length - length);
                    if (error.Contains("ErrorCode"))
                    {
                        int indexErrorCode = error.IndexOf("ErrorCode");
                        if (indexErrorCode > 0)
                        {
                            error = error.Substring(0, indexErrorCode);
                        }
                    }
                    if (!string.IsNullOrEmpty(error))
                    {
                        error = error.Replace("\r", "").Replace("\n", "").Replace("[", "").Replace("]", "");
                        if (!string.IsNullOrEmpty(error))
                        {
                            error = error.Trim();
                        }
                    }
                }
                catch (Exception ex) { }
            }
            if (string.IsNullOrEmpty(error))
            {
                return "DEFAULT";
            }
            else
            {
                return error;
            }
        }

        /// <summary>
        /// uninstall app
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static bool UnInstallApp(string serialNumber)
        {
            // Uninstalls Manifest_PageName; only output containing "Success" counts, and empty
            // output or a failure message gives false.
            string result = cmdAdb(string.Format(shell_uninstallapp, serialNumber, ApkHelper.Manifest_PageName));
            if (string.IsNullOrEmpty(result))
            {
                return false;
            }
            if (result.Contains("Success"))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 检测 APP 没信号 或者版本低情况下，重新安装
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static string WaitCheckAndroidAPKs(string serialNumber)
        {
            // Returns "0001" when adb.exe is missing, and otherwise the raw package listing, which
            // may be empty. The listing's rows start with "package:", which tells it apart from
            // the code.
            string exePath = getadbPath();
            if (string.IsNullOrEmpty(exePath))
            {
                return "0001";
            }
            // adb shell pm list packages => package:com.android.phone
            return startcmd(exePath, string.Format(shell_packages, serialNumber));
        }

        /// <summary>
        /// 检查app 是否正常后台运行
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static bool checkiMobieConnectionServices(string serialNumber)
        {
            string exePath = getadbPath();
            if (!string.IsNullOrEmpty(exePath))
            {
                // The service dump is split on "\r\r\n", and trimmed pieces starting with
                // packageName are kept. A substring match on ApkHelper.PackageName in any of them
                // is taken as the app running in the background.
                string service = startcmd(exePath, string.Format(shell_services, serialNumber));
                if (!string.IsNullOrEmpty(service))
                {
                    List<string> countPackname = new List<string>();
                    //service:内置服务authorization
                    //都字符串查找所有 packageName
                    string[] serviceArray = service.Split(new string[] { "\r\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (serviceArray != null && serviceArray.Length > 0)
                    {
                        foreach (string i in serviceArray)
                        {
                            string item = i.Trim();
                            if (item.StartsWith("packageName"))
                            {
                                countPackname.Add(item);
                            }
                        }
                    }

                    string findResult = countPackname.Find(s => s.Contains(ApkHelper.PackageName));

                    if (!string.IsNullOrEmpty(findResult))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public static bool stopApp(string serialNumber)
        {
            // Formats AdbCode.Shell_StopApp with the serial and Manifest_PageName under a 20000 ms
            // limit. Empty standard output counts as success and any printed text as failure.
            string result = startcmd(getadbPath(), string.Format(AdbCode.Shell_StopApp, serialNumber, ApkHelper.Manifest_PageName), 20000);
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        //adb shell am force-stop com.tencent.mm
        public static bool stopApp(string serialNumber, string packageName)
        {
            // Same check as the overload above, for any packageName.
            string result = startcmd(getadbPath(), string.Format(AdbCode.Shell_StopApp, serialNumber, packageName), 20000);
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //启动app
        public static bool startApp(string serialNumber)
        {
            // service_port (53518) is the fourth format argument to AdbCode.Shell_Startapp, after
            // serial, package and launch activity. Output containing "Error" gives false; anything
            // else, including empty output, gives true.
            string result = startcmd(getadbPath(), string.Format(AdbCode.Shell_Startapp, serialNumber, ApkHelper.Manifest_PageName, ApkHelper.Launchable_ActivityName, service_port), 20000);
            if (!result.Contains("Error"))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        //pn:com.tencent.mobileqq/.activity.SplashActivity
        public static bool startApp(string serialNumber, string packageName, string launcherActivity)
        {
            // Same rule as the overload above, with a package and launch activity given by the
            // caller.
            string result = startcmd(getadbPath(), string.Format(AdbCode.Shell_Startapp, serialNumber, packageName, launcherActivity, service_port), 20000);
            if (!result.Contains("Error"))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// All three overloads return "" when adb.exe is missing, the same value as a run that
        /// printed nothing.
        /// </summary>
        private static string cmdAdb(string cmd)
        {
            string exePath = getadbPath();
            if (!string.IsNullOrEmpty(exePath))
            {
                return startcmd(exePath, cmd);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// cmd is a format string whose {0} receives serialNumber.
        /// </summary>
        private static string cmdAdb(string cmd, string serialNumber)
        {
            string exePath = getadbPath();
            if (!string.IsNullOrEmpty(exePath))
            {
                return startcmd(exePath, string.Format(cmd, serialNumber));
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        private static string cmdAdb(string cmd, string serialNumber, int milliseconds)
        {
            // Like the overload above, but the run is bounded by milliseconds.
            string exePath = getadbPath();
            if (!string.IsNullOrEmpty(exePath))
            {
                return startcmd(exePath, string.Format(cmd, serialNumber), milliseconds);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Runs the tool with no shell and no window and waits without a time limit. Only standard
        /// output is returned; standard error is read and dropped, and any exception yields "".
        /// </summary>
        private static string startcmd(string fullPath, string argument)
        {
            string returnResult = "";
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = fullPath;
                p.StartInfo.Arguments = argument;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.WorkingDirectory = AaptHelper.GetStartupPath();
                p.Start();
                p.StandardInput.AutoFlush = true;
                // Both pipes are read to the end before WaitForExit so a full pipe cannot stall
                // the child.
                var errorTask = p.StandardError.ReadToEndAsync();
                returnResult = p.StandardOutput.ReadToEnd();
                errorTask.Wait();
                p.WaitForExit();
                p.Close();
            }
            catch (Exception exx) { }
            return returnResult;
        }

        /// <summary>
        /// 执行命令并返回输出
        /// </summary>
        /// <param name="fullPath"></param>
        /// <param name="argument"></param>
        /// <param name="milliseconds"></param>
        /// <returns></returns>
        private static string startcmd(string fullPath, string argument, int milliseconds)
        {
            // After the child exits or is killed at the limit, the stdout read gets up to another
            // milliseconds to finish, so one call can take about twice the limit. If that read
            // does not finish, the result stays "".
            string returnResult = "";
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = fullPath;
                p.StartInfo.Arguments = argument;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.WorkingDirectory = AaptHelper.GetStartupPath();
                p.Start();
                p.StandardInput.AutoFlush = true;
                // stdout and stderr are read together; the child is killed if it outlives the
                // milliseconds argument.
                var outTask = p.StandardOutput.ReadToEndAsync();
                var errTask = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(milliseconds))
                {
                    // Kill throws if the process exited between the wait and this call, and that
                    // exception is ignored.
                    try { p.Kill(); } catch (Exception) { }
                }
                if (outTask.Wait(milliseconds))
                {
                    returnResult = outTask.Result;
                }
                p.Close();
            }
            catch (Exception exx) { }
            return returnResult;
        }

        /// <summary>
        /// 获取adb路径
        /// </summary>
        /// <returns></returns>
        private static string getadbPath()
        {
            // Returns "" when the startup folder is empty or adb.exe is not in it. The path is
            // resolved on every call, so a change to CommonHelper.ToolsFolder applies to the next
            // command.
            string adbPath = "";
            string startPath = CommonHelper.GetStartupPath();
            if (!string.IsNullOrEmpty(startPath))
            {
                adbPath = Path.Combine(startPath, "adb.exe");
                if (!File.Exists(adbPath))
                {
                    adbPath = "";
                }
            }
            return adbPath;
        }
    }

    /// <summary>
    /// Supplies the folder that AdbHelper looks for adb.exe in, and kills processes by name.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// Folder of adb.exe and the other device tools; setting "DeviceToolsFolder", else the startup folder.
        /// </summary>
        public static string ToolsFolder { get; set; } = System.Configuration.ConfigurationManager.AppSettings["DeviceToolsFolder"];

        public static string GetStartupPath()
        {
            // A non-empty ToolsFolder wins; otherwise the WinForms startup folder is used, or ""
            // if reading it throws.
            if (!string.IsNullOrEmpty(ToolsFolder))
                return ToolsFolder;
            string path = "";
            try
            {
                path = System.Windows.Forms.Application.StartupPath;
            }
            catch (Exception ex)
            {

            }
            return path;
        }

        /// <summary>
        /// 删除指定程序进程防止卡死
        /// </summary>
        public static void KillProgram(string programName)
        {
            try
            {
                // GetProcessesByName takes the name without ".exe", and any exception thrown while
                // killing is swallowed.
                Process[] items = Process.GetProcessesByName(programName);
                if (items != null && items.Count() > 0)
                {
                    foreach (var item in items)
                    {
                        item.Kill();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
