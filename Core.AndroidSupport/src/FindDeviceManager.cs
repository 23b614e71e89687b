/*
 * Tracks devices found on the local network and asks a chosen device to trust this computer. On
 * construction the singleton starts a UDP listener whose callback is Handle. Start stores a
 * discovery callback and starts a UDP broadcaster. Handle then reports each new deviceId once, and
 * reports it again only when its ip or connected state changes. ConnectDevice POSTs this machine's
 * hardware-derived identifier and user name to the device on a background task and raises
 * EventAllowConnectDevice with the reply. GetComputerIDNew keeps the identifier in a static field
 * shared by both of its ways of computing it.
 */
using Core.AndroidSupport.Model;
using Core.Json;
using Core.BasicHttpLib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.Sockets;

namespace Core.AndroidSupport
{
    public class FindDeviceManager
    {
        private static readonly object syncLock = new object();
        /// <summary>
        /// Volatile so the double-checked lock in Instence never hands out a reference before
        /// construction has finished.
        /// </summary>
        private static volatile FindDeviceManager _instance = null;

        /// <summary>
        /// Last report seen for each deviceId. Handle compares against it to decide whether a
        /// report is new or changed.
        /// </summary>
        private ConcurrentDictionary<string, ConnectData> _devices;
        /// <summary>
        /// Raised from a thread-pool task, not the caller's thread, with the device and the HTTP
        /// response body, which is null when there was no response.
        /// </summary>
        public event Action<ConnectData, string> EventAllowConnectDevice;
        private UdpServer _udpServer;//监听局域网设备
        private UdpBroadcast _udpBroadcast;//发送广播给客户端
        /// <summary>
        /// Null until Start and again after Stop. While it is null, Handle drops every report.
        /// </summary>
        private Action<ConnectData> _deviceComming;//发现设备回调

        private FindDeviceManager()
        {
            Init();
        }

        /// <summary>
        /// Thread-safe lazy singleton. The lock is taken only while no instance exists, and the
        /// second null check stops two racing threads from both constructing one.
        /// </summary>
        public static FindDeviceManager Instence()
        {
            if (_instance == null)
            {
                lock (syncLock)
                {
                    if (_instance == null)
                    {
                        _instance = new FindDeviceManager();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// The listener and the call to WinServerManaser are started here, once per process, before
        /// anyone calls Start.
        /// </summary>
        private void Init()
        {
            _devices = new ConcurrentDictionary<string, ConnectData>();

            _udpServer = new UdpServer(Handle);//监听局域网设备
            _udpServer.Received();

            AddInNetFwRule();
        }
        /// <summary>
        /// Invoked by the UDP listener for each received device report.
        /// </summary>
        public void Handle(ConnectData connectData)
        {
            // Reports arriving before Start or after Stop are discarded and are not recorded in
            // _devices.
            if (_deviceComming == null) return;
            // Known deviceIds are updated and reported once when their ip or state changes.
            if (_devices.ContainsKey(connectData.deviceId))
            {
                ConnectData cd;
                if (_devices.TryGetValue(connectData.deviceId, out cd))
                {
                    if (!cd.ip.Equals(connectData.ip) || cd.connected != connectData.connected)
                    {
                        _devices[connectData.deviceId] = connectData;
                        _deviceComming?.Invoke(connectData);//wifi连接主机变化 / 状态发生变化
                    }
                }
                return;
            }
            // A deviceId seen for the first time is stored and reported at once.
            _devices.TryAdd(connectData.deviceId, connectData);
            _deviceComming?.Invoke(connectData);
        }

        //启动
        public void Start(Action<ConnectData> deviceComming)
        {
            // Set the callback before starting the broadcaster so that replies to the broadcast
            // are not dropped by Handle.
            _deviceComming = deviceComming;
            if (_udpBroadcast == null)
            {
                _udpBroadcast = new UdpBroadcast();
            }
            // The broadcaster is created only once and reused across Start and Stop cycles.
            _udpBroadcast.Start();
        }
        //停止
        public void Stop()
        {
            if (_udpBroadcast != null)
            {
                _udpBroadcast.Stop();
            }
            // Clearing the table makes every device count as new again after the next Start. The
            // UDP listener is left running, but Handle ignores its reports because the callback is
            // cleared.
            _devices.Clear();
            _deviceComming = null;
        }


        private void AddInNetFwRule()
        {
            WinServerManaser.StartWinServer(3);
        }

        /// <summary>
        /// Returns at once. The request and the event run on a background task, and if the HTTP
        /// call throws, the event is not raised.
        /// </summary>
        public void ConnectDevice(ConnectData device)
        {
            //指定服务器需要从DroidKit获取ID
            System.Threading.Tasks.Task.Factory.StartNew((newdevice) =>
            {
                ConnectData cd = (ConnectData)newdevice;
                // The new way recomputes the identifier from hardware on every call.
                string serviceId = GetComputerIDNew(true);
                string url = string.Format("http://{0}/trustdevice", cd.ip);
                var data = Json.JsonConvert.SerializeObject(new TrustData() { serviceId = serviceId, deviceName = Environment.UserName });
                HttpReqNetClient httpClient = new HttpReqNetClient(url, "POST");
                HttpResponse response = httpClient.GetHttpResponse(data);
                EventAllowConnectDevice?.Invoke(cd, response?.ResponseBody);
            }, device);
        }

        /// <summary>
        /// Identifier cache shared by both branches of GetComputerIDNew, so an old-way call after a
        /// new-way call returns the hashed value.
        /// </summary>
        static string ProcessID = null;
        /// <summary>
        /// New way: hashes the concatenated CPU, board, BIOS and disk serials into a decimal
        /// string, or falls back to the system UUID. Old way: returns the cached value, else the C:
        /// volume serial, else the Windows ProductId from the registry.
        /// </summary>
        public static string GetComputerIDNew(bool isUseNewWay = false)
        {
            if (isUseNewWay)
            {//新版获取方法
                try
                {
                    string CPU_ID = identifier("Win32_Processor", "ProcessorId");
                    string MBoard_ID = identifier("Win32_BaseBoard", "SerialNumber");
                    string BIOS_ID = identifier("Win32_BIOS", "SerialNumber");
                    string DISK_ID = identifier("Win32_DiskDrive", "SerialNumber");

                    Console.WriteLine("CPU ID:" + CPU_ID);
                    Console.WriteLine("主板 ID:" + MBoard_ID);
                    Console.WriteLine("BIOS ID:" + BIOS_ID);
                    Console.WriteLine("Disk ID:" + DISK_ID);

                    // The result is string.GetHashCode of the concatenation, an int written in
                    // decimal that may be negative, not the serials themselves.
                    ProcessID = (CPU_ID + MBoard_ID + BIOS_ID + DISK_ID).GetHashCode().ToString();
                }
                catch (Exception)
                {

                }
                // Also covers the case where WMI threw, which leaves ProcessID at its earlier
                // value or empty.
                if (string.IsNullOrEmpty(ProcessID))
                {
                    ProcessID = GetSystemId();
                }
            }
            else
            {//旧版获取方法
                // Only computed when nothing is cached yet, so later calls return the first value
                // found.
                if (string.IsNullOrEmpty(ProcessID))
                {
                    try
                    {
                        ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
                        ProcessID = disk.Properties["VolumeSerialNumber"].Value.ToString().Trim();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (string.IsNullOrEmpty(ProcessID))
                {
                    try
                    {
                        const string InstallInfoPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
                        const string ProductIdName = @"ProductId";

                        //Read some installation info from the registry.
                        ProcessID = (string)Microsoft.Win32.Registry.GetValue(InstallInfoPath, ProductIdName, "");
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            return ProcessID;
        }

        /// <summary>
        /// Returns the property of the first instance whose value converts to text, or "" when none
        /// does. WMI errors from GetInstances reach the caller.
        /// </summary>
        private static string identifier(string wmiClass, string wmiProperty)
        {
            string result = "";

            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        // A null property makes ToString throw. The catch then moves on to the
                        // next instance.
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Returns the UUID of the last row in Win32_ComputerSystemProduct, or null if the query
        /// fails or has no rows.
        /// </summary>
        private static string GetSystemId()
        {
            string sCPUID = null;

            try
            {
                SelectQuery query = new SelectQuery("select * from Win32_ComputerSystemProduct");

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        using (obj)
                        {
                            sCPUID = obj["UUID"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return sCPUID;
        }

    }
}
