using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IPhoneConnector.Enum;
using LogLib;

namespace IPhoneConnector
{
    /// <summary>
    /// The device's diagnostics (battery, cameras, fingerprint sensor through the diagnostics relay's IORegistry
    /// requests), its identity values and its factory record, as the device verification reads them.
    /// </summary>
    public partial class IPhone
    {
        private const string DiagnosticsService = "com.apple.mobile.diagnostics_relay";
        private const int XmlFormat = 100;

        /// <summary>The factory record: the value each part had when the device was made.</summary>
        public Dictionary<iPhoneFactoryEnum, string> _fdic = new Dictionary<iPhoneFactoryEnum, string>();
        /// <summary>The diagnostics reply for the cameras (Diagnostics -> entry -> values); empty when none came.</summary>
        public object _cameraInfoDict = new Dictionary<string, object>();
        private long _diagnosticsConnection;

        /// <summary>The identity values the verification compares (default lockdown domain).</summary>
        private static readonly string[] VerifyKeys =
        {
            "ActivationState", "UniqueChipID", "ModelNumber", "RegulatoryModelNumber", "RegionInfo", "WiFiAddress",
            "BluetoothAddress", "EthernetAddress", "MLBSerialNumber", "HardwareModel"
        };

        /// <summary>
        /// Reads the identity values into the property dictionary, with those of OnceAgainDeviceProperty, and the factory
        /// record (domain com.apple.mobile.factory, one value per iPhoneFactoryEnum item under the item's first declared name).
        /// </summary>
        public void LoadDeviceProperties()
        {
            if (AMDeviceConnectOrCheck() != 0 || AMDeviceStartSession() != 0)
                return;
            foreach (var key in VerifyKeys)
            {
                var value = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, 0, key);
                if (value != null)
                    FillDictionary(key, value.Replace("\0", ""));
            }
            foreach (var item in OnceAgainDeviceProperty().Where(p => p.Value != null))
                FillDictionary(item.Key, item.Value);
            // An item's key is its first declared name: ToString() of a value that has alias names may return any of them.
            foreach (var field in typeof(iPhoneFactoryEnum).GetFields(BindingFlags.Public | BindingFlags.Static).GroupBy(f => f.GetValue(null)).Select(g => g.First()))
            {
                var value = AppleMobileDeviceAPI.AMDeviceCopyValue(DeviceHandle, "com.apple.mobile.factory", field.Name);
                if (value != null)
                    _fdic[(iPhoneFactoryEnum)field.GetValue(null)] = value;
            }
        }

        /// <summary>Starts the diagnostics relay service; false when the device offers none.</summary>
        public bool StartDiagnostics()
        {
            if (AMDeviceConnectOrCheck() != 0 || AMDeviceStartSession() != 0)
                return false;
            _diagnosticsConnection = 0;
            int err = AppleMobileDeviceAPI.AMDeviceSecureStartServiceEx(DeviceHandle, DiagnosticsService, IntPtr.Zero, ref _diagnosticsConnection);
            if (err != 0)
            {
                LogMessager.WriteInfo("Start diagnostics error: " + err);
                _diagnosticsConnection = 0;
                return false;
            }
            return true;
        }

        /// <summary>The battery's IORegistry entry: Diagnostics -> IORegistry -> CycleCount, Serial, capacities.</summary>
        public object GetBatteryinfo()
        {
            return DiagnosticsRequest("IORegistry", "EntryClass", "IOPMPowerSource");
        }

        public void LoadCameraInfo()
        {
            _cameraInfoDict = DiagnosticsRequest("IORegistry", "EntryClass", "AppleCamIn") ?? new Dictionary<string, object>();
        }

        /// <summary>Stores the fingerprint sensor's serial as FingerprintSerialNumber when the device has one.</summary>
        public void LoadFingerPrint()
        {
            var reply = DiagnosticsRequest("IORegistry", "EntryClass", "AppleMesaSEPDriver");
            if (reply != null && reply.TryGetValue("Diagnostics", out object diagnostics)
                && (diagnostics as Dictionary<string, object>)?.Values.FirstOrDefault() is Dictionary<string, object> entry
                && entry.TryGetValue("FingerprintSerialNumber", out object serial))
            {
                FillDictionary("FingerprintSerialNumber", serial?.ToString());
            }
        }

        /// <summary>Says goodbye to the diagnostics relay and closes its connection.</summary>
        public void CloseDiagnostics()
        {
            if (_diagnosticsConnection == 0)
                return;
            DiagnosticsRequest("Goodbye", null, null);
            AppleMobileDeviceAPI.AMDServiceConnectionInvalidateEx(_diagnosticsConnection);
            _diagnosticsConnection = 0;
        }

        /// <summary>Sends one request to the diagnostics relay and returns its reply, or null when none came.</summary>
        private Dictionary<string, object> DiagnosticsRequest(string request, string key, string value)
        {
            if (_diagnosticsConnection == 0)
                return null;
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict><key>Request</key><string>" + request + "</string>"
                + (key == null ? "" : "<key>" + key + "</key><string>" + value + "</string>") + "</dict></plist>";
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xml);
            IntPtr data = AppleMobileDeviceAPI.CFDataCreate(IntPtr.Zero, bytes, (uint)bytes.Length);
            IntPtr message = AppleMobileDeviceAPI.CFPropertyListCreateWithData(IntPtr.Zero, data, 0, IntPtr.Zero, new char[1000]);
            if (AppleMobileDeviceAPI.AMDServiceConnectionSendMessage(_diagnosticsConnection, message, XmlFormat) != 0)
                return null;
            IntPtr reply = IntPtr.Zero;
            if (AppleMobileDeviceAPI.AMDServiceConnectionReceiveMessage(_diagnosticsConnection, ref reply, IntPtr.Zero) != 0 || reply == IntPtr.Zero)
                return null;
            return IPhoneFile.ReadPlist(reply);
        }
    }
}
