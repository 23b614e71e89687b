using Core.AndroidConnect.New;
using Core.AndroidConnect.New.AndroidWebSocket;
using Core.AndroidConnect.New.Info;
using Project.AndroidData.Connect;
using Project.AndroidData.Connect.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Service.Android.Connection
{
    /// <summary>
    /// The modules' view of the Android connection: the events and tracked devices of DeviceConnection.
    /// </summary>
    public class AndroidConnect
    {
        private const string Samsung = "SAMSUNG";
        private static readonly AndroidConnect _instance = new AndroidConnect();

        public static AndroidConnect Instance => _instance;

        private static DeviceConnection Connection => DeviceConnection.Instance;

        public event Func<MonitorErrorType, bool> MonitorErrorEvent { add => Connection.MonitorErrorEvent += value; remove => Connection.MonitorErrorEvent -= value; }
        public event Action<ConnectMessageType, AdbDevice> DeviceConnectingMessageEvent { add => Connection.DeviceConnectingMessageEvent += value; remove => Connection.DeviceConnectingMessageEvent -= value; }
        public event Func<AdbDevice, bool> DeviceConnectingEvent { add => Connection.DeviceConnectingEvent += value; remove => Connection.DeviceConnectingEvent -= value; }
        public event Action<UsbDevice> USBDeviceConnectingEvent { add => Connection.USBDeviceConnectingEvent += value; remove => Connection.USBDeviceConnectingEvent -= value; }
        public event Action<AdbDevice> DeviceConnectedEvent { add => Connection.DeviceConnectedEvent += value; remove => Connection.DeviceConnectedEvent -= value; }
        public event Action<AdbDevice> DeviceDisconnectedEvent { add => Connection.DeviceDisconnectedEvent += value; remove => Connection.DeviceDisconnectedEvent -= value; }
        public event Action<UsbDevice> UsbDeviceDisconnectedEvent { add => Connection.UsbDeviceDisconnectedEvent += value; remove => Connection.UsbDeviceDisconnectedEvent -= value; }
        public event Func<ConnectErrorType, bool> DeviceConnectFailedEvent { add => Connection.DeviceConnectFailedEvent += value; remove => Connection.DeviceConnectFailedEvent -= value; }
        public event Action<AdWifiConnStatusCode> DeviceMessageEvent { add => Connection.DeviceMessageEvent += value; remove => Connection.DeviceMessageEvent -= value; }

        internal static IEnumerable<AdbDevice> AdbDevices => DeviceConnection._adbDevices?.Values.ToList() ?? new List<AdbDevice>();

        private static IEnumerable<UsbDevice> UsbDevices => DeviceConnection._usbDevice?.Values.ToList() ?? new List<UsbDevice>();

        private static bool IsSamsung(UsbDevice device) => string.Equals(device?.Brand, Samsung, StringComparison.OrdinalIgnoreCase);

        public void MonitorConnection() => Connection.StartMonitor();

        public void GetFirstConnectDevice() => Connection.GetFirstConnectDevice();

        public bool IsFlashMode() => Connection.IsFlashMode();

        public bool IsHasDevice => AdbDevices.Any();

        public bool IsHasSamsungDevice => AdbDevices.Any(IsSamsung);

        public bool IsHasNotSamsungDevice => AdbDevices.Any(d => !IsSamsung(d));

        public bool IsHasUsbDevice => UsbDevices.Any();

        public bool IsHasUsbSamsungDevice => UsbDevices.Any(IsSamsung);

        public AdbDevice GetDevice => AdbDevices.FirstOrDefault();

        public AdbDevice GetSamsungDevice => AdbDevices.FirstOrDefault(IsSamsung);

        public UsbDevice GetSamsungUsbDevice => UsbDevices.FirstOrDefault(IsSamsung);

        public string GetDeviceIpAndPort => GetDevice?.IP;

        public string GetDeviceId => GetDevice?.SerialNumber;

        /// <summary>
        /// Reads the device info (with its storage figures) from the phone again, e.g. after files were cleaned.
        /// </summary>
        public bool RefreshStorage(string serialNumber) => new DeviceInfoGet().GetDeviceInfo(serialNumber);
    }
}
