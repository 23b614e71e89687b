/*
 * Singleton hub that starts USB monitoring, keeps the tables of connected devices and relays
 * notifications from the other classes to public events. StartMonitor must run first: it creates
 * both tables and registers the WMI watcher, whose insert and remove events go to DeviceInsert and
 * DeviceRemove. It then creates ConnectService and scans devices that are already plugged in
 * through GetUsbDevices. The static On* methods let other classes raise the instance events
 * through Instance. The two connecting events run on thread-pool tasks, and the others run
 * synchronously on the caller's thread.
 */
using Core.AndroidConnect.New.AndroidWebSocket;
using Core.AndroidConnect.New.Connnect;
using Core.AndroidConnect.New.UsbWatcher;
using Project.AndroidData.Connect;
using Project.AndroidData.Connect.Enums;
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading.Tasks;
using WebSocket4Net;

namespace Core.AndroidConnect.New
{
    public class DeviceConnection
    {
        /// <summary>
        /// Created on first access of Instance.
        /// </summary>
        static DeviceConnection deviceConnection;
        DeviceInsert deviceInsert;
        DeviceRemove deviceRemove;
        public ConnectService connectService;
        /// <summary>
        /// Keyed by the "VID_xxxx" string, so devices of the same vendor share one entry. Null
        /// until StartMonitor runs.
        /// </summary>
        public static Dictionary<string, UsbDevice> _usbDevice;
        /// <summary>
        /// Keyed by serial number and read directly by DeviceInfoGet. Null until StartMonitor runs.
        /// </summary>
        public static Dictionary<string, AdbDevice> _adbDevices;

        private static object _lockInit = new object();
        /// <summary>
        /// Set to true by DeviceInsert and false by DeviceRemove when the VID_04E8/PID_685D device
        /// appears or disappears.
        /// </summary>
        public bool FlashMode { get; set; }
        public event Func<MonitorErrorType, bool> MonitorErrorEvent;
        public event Action<ConnectMessageType, AdbDevice> DeviceConnectingMessageEvent;
        public event Func<AdbDevice, bool> DeviceConnectingEvent;
        public event Action<UsbDevice> USBDeviceConnectingEvent;
        public event Action<AdbDevice> DeviceConnectedEvent;
        public event Action<AdbDevice> DeviceDisconnectedEvent;
        public event Action<UsbDevice> UsbDeviceDisconnectedEvent;
        public event Func<ConnectErrorType, bool> DeviceConnectFailedEvent;
        public event Action<AdWifiConnStatusCode> DeviceMessageEvent;
        /// <summary>
        /// Double-checked locking: the lock is taken only while the instance is still null, and the
        /// second check stops two threads from each creating one.
        /// </summary>
        public static DeviceConnection Instance
        {
            get
            {
                if (deviceConnection == null)
                {
                    lock (_lockInit)
                    {
                        if (deviceConnection == null)
                        {
                            deviceConnection = new DeviceConnection();
                        }
                    }
                }
                return deviceConnection;
            }
        }

        /// <summary>
        /// Returns false when nobody subscribed. With several subscribers the Func invocation
        /// returns the last handler's result.
        /// </summary>
        internal static bool OnMonitorErrorEvent(MonitorErrorType errorType)
        {
            if (Instance.MonitorErrorEvent == null)
                return false;
            return Instance.MonitorErrorEvent(errorType);
        }

        internal static void OnDeviceConnectingMessage(ConnectMessageType msgType, AdbDevice device)
        {
            Instance.DeviceConnectingMessageEvent?.Invoke(msgType, device);
        }

        /// <summary>
        /// A null model returns false and raises nothing. Otherwise the event is queued on a task,
        /// so true only means it was scheduled, not handled.
        /// </summary>
        internal static bool OnDeviceConnecting(AdbDevice model)
        {
            if (model == null)
                return false;
            Task.Factory.StartNew(() =>
            {
                Instance.DeviceConnectingEvent?.Invoke(model);
            });
            return true;
        }

        public bool IsFlashMode()
        {
            return FlashMode;
        }

        /// <summary>
        /// Unlike OnDeviceConnecting there is no null check, and the event is likewise raised
        /// asynchronously.
        /// </summary>
        internal static bool OnUSBDeviceConnecting(UsbDevice connectModel)
        {
            Task.Factory.StartNew(() =>
            {
                Instance.USBDeviceConnectingEvent?.Invoke(connectModel);
            });
            return true;
        }

        /// <summary>
        /// The entry may be stored under either letter case, so both the lower-case and upper-case
        /// serial are looked up, and any WebSocket is closed before removal.
        /// DeviceDisconnectedEvent is raised even when neither key was tracked.
        /// </summary>
        internal static void OnDeviceDisconnected(AdbDevice model)
        {
           
            if (_adbDevices.ContainsKey(model.SerialNumber.ToLower()))
            {

                System.Diagnostics.Trace.TraceInformation($"Device Disconnect : {model.SerialNumber} " +
                    $"Brand : {model.Brand} SerialNumber : {model.SerialNumber}");

                if (_adbDevices[model.SerialNumber.ToLower()].WebSocket != null)
                {
                    (_adbDevices[model.SerialNumber.ToLower()].WebSocket as WebSocket4Net.WebSocket).Close();
                }
                _adbDevices.Remove(model.SerialNumber.ToLower());
            }

            // For a serial without letters both forms are equal, so the first block has already
            // removed it and this one is skipped.
            if (_adbDevices.ContainsKey(model.SerialNumber.ToUpper()))
            {
                System.Diagnostics.Trace.TraceInformation($"Device Disconnect : {model.SerialNumber} " +
                   $"Brand : {model.Brand} SerialNumber : {model.SerialNumber}");

                if (_adbDevices[model.SerialNumber.ToUpper()].WebSocket != null)
                {
                    (_adbDevices[model.SerialNumber.ToUpper()].WebSocket as WebSocket4Net.WebSocket).Close();
                }
                _adbDevices.Remove(model.SerialNumber.ToUpper());
            }

            Instance.DeviceDisconnectedEvent?.Invoke(model);
        }

        /// <summary>
        /// Removal is by vendor only, so unplugging one device drops the entry shared by every
        /// device of that vendor.
        /// </summary>
        internal static void OnUsbDeviceDisconnected(UsbDevice model)
        {
            if (_usbDevice.ContainsKey(model.VID))
            {
                System.Diagnostics.Trace.TraceInformation($"USB Device Disconnect : {model.VID} Brand : {model.Brand}");
                _usbDevice.Remove(model.VID);
            }
            Instance.UsbDeviceDisconnectedEvent?.Invoke(model);
        }

        internal static bool OnDeviceConnectFailed(ConnectErrorType errorModel)
        {
            // With no subscriber the failure counts as not handled and false is returned.
            if (Instance.DeviceConnectFailedEvent == null)
                return false;
            return Instance.DeviceConnectFailedEvent(errorModel);
        }

        internal static void OnDeviceMessageEvent(AdWifiConnStatusCode msg)
        {
            Instance.DeviceMessageEvent?.Invoke(msg);
        }

        /// <summary>
        /// Calling this again replaces both tables, which discards tracked devices, and registers
        /// another watcher. The initial scan runs last because its handler needs connectService.
        /// </summary>
        public void StartMonitor()
        {
            _adbDevices = new Dictionary<string, AdbDevice>();
            _usbDevice = new Dictionary<string, UsbDevice>();
           
            var watcherService = new UsbWatcherService();
            watcherService.USBInsertEvent += WatcherService_USBInsertEvent;
            watcherService.USBRemoveEvent += WatcherService_USBRemoveEvent;
            watcherService.RegisterWatcher();
            deviceInsert = new DeviceInsert();
            deviceRemove = new DeviceRemove();
            connectService = new ConnectService();
            GetFirstConnectDevice();
        }

        /// <summary>
        /// Handlers are detached right after the scan; this is safe because GetDevices raises its
        /// events synchronously before it returns.
        /// </summary>
        public void GetFirstConnectDevice()
        {
            var getUsbDevice = new GetUsbDevices();
            getUsbDevice.DeviceConnectEvent += GetUsbDevice_DeviceConnectEvent;
            getUsbDevice.UsbDeviceConnectEvent += GetUsbDevices_UsbDeviceConnectEvent;
            getUsbDevice.GetDevices();
            getUsbDevice.DeviceConnectEvent -= GetUsbDevice_DeviceConnectEvent;
            getUsbDevice.UsbDeviceConnectEvent -= GetUsbDevices_UsbDeviceConnectEvent;
        }

        /// <summary>
        /// Only the first device seen for a vendor is kept.
        /// </summary>
        private void GetUsbDevices_UsbDeviceConnectEvent(UsbDevice obj)
        {
            if (!_usbDevice.ContainsKey(obj.VID))
            {
                _usbDevice.Add(obj.VID, obj);
            }
        }

        /// <summary>
        /// The serial goes by ref, so ConnectAdbDevice may rewrite the local copy, but obj itself
        /// keeps its original serial.
        /// </summary>
        private void GetUsbDevice_DeviceConnectEvent(AdbDevice obj)
        {
            string serialNumber = obj.SerialNumber;
            connectService.ConnectAdbDevice(obj.VID, obj.PID, ref serialNumber);
        }

        private void WatcherService_USBRemoveEvent(EventArrivedEventArgs obj)
        {
            deviceRemove.Watcher(obj);
        }

        private void WatcherService_USBInsertEvent(EventArrivedEventArgs obj)
        {
            deviceInsert.Watcher(obj);
        }

        public static void OnDeviceConnected(AdbDevice model)
        {
            Instance.DeviceConnectedEvent?.Invoke(model);
        }

        public void ActivateApp(string number)
        {
            connectService.RunApp(number, 500);
        }
    }
}
