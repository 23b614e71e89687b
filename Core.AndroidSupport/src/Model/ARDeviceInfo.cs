/*
 * Holds the state of one Android device: its addresses, identifiers, base info and storage, plus
 * whether and how it is connected. The Wi-Fi monitor fills it from poll replies, and
 * AndroidDeviceManager looks it up by ServiceId.
 */
using System.Collections.Generic;

namespace Core.AndroidSupport.Model
{
    public class ARDeviceInfo
    {
        public string IPAddressPort { get; set; }

        public string SocketIp { get; set; }

        public string CleanSocketIp { get; set; }

        public string DeviceName { get; set; }

        public string SerialNumber { get; set; }

        public string ServiceId { get; set; }

        /// <summary>
        /// Holds the device's AdWebSocketManager once ARMonitorHttpWifiDevice.ConnectDevice has
        /// created one; it is typed as object and cast back there.
        /// </summary>
        public object soketManager { get; set; }

        public string subPlatform { get; set; }

        public string VPID { get; set; }

        public DeviceBaseInfo DeviceBaseData { get; set; }

        public List<StorageModel> DeviceStorage { get; set; }

        public bool isSetSMSApp = false;

        public bool isSwitchFromWIFI = false;
        private bool _connectComplete = false;
        /// <summary>
        /// 设备是否已完全连接
        /// </summary>
        public bool ConnectComplete
        {
            get { return _connectComplete; }
            set { _connectComplete = value; }
        }

        private DeviceConnectEnum _connectType;
        /// <summary>
        /// 设备连接类型
        /// </summary>
        public DeviceConnectEnum ConnectType
        {
            get { return _connectType; }
            set { _connectType = value; }
        }
    }
}
