using System.Collections.Generic;
using System.Linq;
using IPhoneConnector.Enum;
using Service.iOSSupport;
using Xunit;

namespace Project.Tests.iOS
{
    [Collection("IPhoneStandIn")]
    public class IPhoneTests
    {
        [Fact]
        public void DeviceVerification_ReadsIdentityFactoryRecordAndDiagnostics()
        {
            using (new IPhoneStandIn())
            {
                var manager = new DeviceManager();
                manager.Start();
                var device = manager.GetCurrentDevice();

                Assert.Equal("Test iPhone", device.DeviceName);
                Assert.Equal(IPhoneStandIn.Ecid.ToString(), device.ECIDString);
                Assert.Equal("iPhone 7", device.GetProductMode());
                var phone = device.IPhone;
                // The identifier the device reports is the hash of serial, ECID and both addresses (the UDID match).
                Assert.Equal(IPhoneStandIn.Sha1(phone._dic["SerialNumber"] + device.ECIDString + phone._dic["WiFiAddress"] + phone._dic["BluetoothAddress"]),
                    phone._dic["TargetIdentifier"]);
                Assert.Equal(phone._dic["SerialNumber"], phone._fdic[iPhoneFactoryEnum.DeviceSerialNumber]);
                Assert.Equal("MN8X2", phone._fdic[iPhoneFactoryEnum.Modelnumber]);

                Assert.True(phone.StartDiagnostics());
                var battery = ((Dictionary<string, object>)phone.GetBatteryinfo())["Diagnostics"] as IDictionary<string, object>;
                var entry = (Dictionary<string, object>)battery.Values.Single();
                Assert.Equal("312", entry["CycleCount"].ToString());
                Assert.Equal(88, System.Math.Round(double.Parse(entry["NominalChargeCapacity"].ToString()) / double.Parse(entry["DesignCapacity"].ToString()) * 100));
                phone.LoadCameraInfo();
                var cameras = ((Dictionary<string, object>)phone._cameraInfoDict)["Diagnostics"] as IDictionary<string, object>;
                Assert.Equal("DN8REAR01", ((Dictionary<string, object>)cameras.Values.Single())["BackCameraModuleSerialNumString"]);
                phone.LoadFingerPrint();
                Assert.False(phone._dic.ContainsKey("FingerprintSerialNumber"));
                phone.CloseDiagnostics();
                Assert.False(device.IsJailbreak().Result);
            }
        }

        [Fact]
        public void PasswordManager_BackupEncryptionDecidesThePasswordDialog()
        {
            using (new IPhoneStandIn(encrypted: false))
            {
                var manager = new DeviceManager();
                manager.Start();
                var device = manager.GetCurrentDevice();
                // Not encrypted: the set-password dialog sets one, after which the backup counts as encrypted.
                Assert.False(device.CheckDeviceBackupIsEncrypted());
                Assert.Equal(0, device.IPhone.ChangeBackupPassword(device.IPhone.DeviceId, "", "secret"));
                Assert.True(device.CheckDeviceBackupIsEncrypted());
            }
        }

        [Fact]
        public void EncryptedBackup_OnlyItsPasswordIsTaken()
        {
            using (new IPhoneStandIn(encrypted: true))
            {
                var manager = new DeviceManager();
                manager.Start();
                var device = manager.GetCurrentDevice();
                Assert.True(device.CheckDeviceBackupIsEncrypted());
                // The input-password dialog accepts the password only when the device takes it as the current one.
                Assert.NotEqual(0, device.IPhone.ChangeBackupPassword(device.IPhone.DeviceId, "wrong", "wrong"));
                Assert.Equal(0, device.IPhone.ChangeBackupPassword(device.IPhone.DeviceId, "secret", "secret"));
            }
        }

        [Fact]
        public void NoDevice_NoCurrentDevice()
        {
            using (var standIn = new IPhoneStandIn())
            {
                System.IO.Directory.Delete(System.IO.Path.Combine(standIn.Root, "devices"), true);
                var manager = new DeviceManager();
                manager.Start();
                Assert.Null(manager.GetCurrentDevice());
            }
        }

        [Fact]
        public void DeviceWithoutDiagnostics_DiagnosticsDoNotStart()
        {
            using (new IPhoneStandIn(diagnostics: false))
            {
                var manager = new DeviceManager();
                manager.Start();
                var phone = manager.GetCurrentDevice().IPhone;
                Assert.False(phone.StartDiagnostics());
                Assert.Null(phone.GetBatteryinfo());
                phone.CloseDiagnostics();
            }
        }
    }
}
