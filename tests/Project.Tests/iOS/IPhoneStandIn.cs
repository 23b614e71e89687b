using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Utilities.Plist;
using Xunit;

namespace Project.Tests.iOS
{
    [CollectionDefinition("IPhoneStandIn", DisableParallelization = true)]
    public class IPhoneStandInCollection
    {
    }

    /// <summary>
    /// An iPhone made of test data for the MobileDevice stand-in (IPHONE_STANDIN_DIR names the folder while it lives):
    /// lockdown values, factory record, and the battery and camera diagnostics unless left out.
    /// </summary>
    public sealed class IPhoneStandIn : IDisposable
    {
        public const string Serial = "F2LTK0ABHG7F", Wifi = "a4:d1:d2:00:00:01", Bluetooth = "a4:d1:d2:00:00:02";
        public const long Ecid = 1234567890123;
        public static readonly string Udid = Sha1(Serial + Ecid + Wifi + Bluetooth);
        public readonly string Root;

        public IPhoneStandIn(bool diagnostics = true, bool encrypted = false)
        {
            Root = Path.Combine(Path.GetTempPath(), "iphone-" + Guid.NewGuid().ToString("N"));
            string device = Path.Combine(Root, "devices", Udid);
            Directory.CreateDirectory(device);
            var values = new Dictionary<string, object>
            {
                [""] = new Dictionary<string, object>
                {
                    ["DeviceName"] = "Test iPhone", ["SerialNumber"] = Serial, ["DeviceClass"] = "iPhone", ["ProductVersion"] = "14.2",
                    ["ProductType"] = "iPhone9,1", ["UniqueChipID"] = Ecid, ["UniqueDeviceID"] = Udid, ["ActivationState"] = "Activated",
                    ["WiFiAddress"] = Wifi, ["BluetoothAddress"] = Bluetooth, ["ModelNumber"] = "MN8X2", ["RegionInfo"] = "LL/A",
                },
                ["com.apple.disk_usage"] = new Dictionary<string, object> { ["TotalDiskCapacity"] = 32000000000L },
                ["com.apple.mobile.backup"] = new Dictionary<string, object> { ["WillEncrypt"] = encrypted, ["Password"] = encrypted ? "secret" : "" },
                ["com.apple.mobile.factory"] = new Dictionary<string, object>
                {
                    ["SerialNumberType"] = Serial, ["ModelNumberType"] = "MN8X2", ["WifiAddressType"] = Wifi.ToUpper(),
                    ["BatteryNumberType"] = "F5D7BATT01", ["BackCameraModuleSerialNumStringType"] = "DN8REAR01",
                },
            };
            PlistReadWrite.writeBinary(values, Path.Combine(device, "values.plist"));
            if (diagnostics)
            {
                Directory.CreateDirectory(Path.Combine(device, "diagnostics"));
                PlistReadWrite.writeBinary(new Dictionary<string, object> { ["CycleCount"] = 312, ["Serial"] = "F5D7BATT01",
                    ["NominalChargeCapacity"] = 1715, ["DesignCapacity"] = 1960 }, Path.Combine(device, "diagnostics", "IOPMPowerSource.plist"));
                PlistReadWrite.writeBinary(new Dictionary<string, object> { ["BackCameraModuleSerialNumString"] = "DN8REAR01",
                    ["FrontCameraModuleSerialNumString"] = "DN8FRONT01" }, Path.Combine(device, "diagnostics", "AppleCamIn.plist"));
            }
            Environment.SetEnvironmentVariable("IPHONE_STANDIN_DIR", Root);
        }

        public static string Sha1(string text)
        {
            var sb = new StringBuilder();
            foreach (byte b in SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(text)))
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("IPHONE_STANDIN_DIR", null);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
