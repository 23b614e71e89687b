using System;
using System.Threading.Tasks;
using IPhoneConnector;

namespace Service.iOSSupport.Model
{
    /// <summary>
    /// One connected iOS device as the modules see it: its IPhone connection and the values read from it.
    /// </summary>
    public class DeviceData
    {
        public DeviceData(IPhone iphone)
        {
            IPhone = iphone;
        }

        public IPhone IPhone { get; }

        public IntPtr DeviceHandle => IPhone.DeviceHandle;

        public DeviceModelEnum DeviceModel { get; } = DeviceModelEnum.Normal;

        /// <summary>The chip id (UniqueChipID); 0 until read.</summary>
        public ulong Ecid => ulong.TryParse(Property("UniqueChipID"), out ulong ecid) ? ecid : 0;

        /// <summary>The chip id in decimal, as the device reports it.</summary>
        public string ECIDString => Ecid.ToString();

        public string DeviceName => Property("DeviceName");

        public string DeviceVersion => IPhone.ProductVersion;

        /// <summary>Battery health in percent of the design capacity, as the verification computes it.</summary>
        public double BatteryHeadlth { get; set; }

        public DeviceClass DeviceType => Enum.TryParse(Property("DeviceClass"), true, out DeviceClass type) ? type : DeviceClass.Unknown;

        public string GetProductType() => Property("ProductType") ?? "";

        /// <summary>The model's name from its family, e.g. "iPhone 7 Plus".</summary>
        public string GetProductMode() => IPhone.DeviceFamily.ToString().Replace('_', ' ');

        public bool CheckDeviceBackupIsEncrypted() => IPhone.CheckDeviceBackupIsEncrypted();

        /// <summary>Jailbroken when the device starts the root file system service (afc2).</summary>
        public Task<bool> IsJailbreak()
        {
            return Task.Run(() =>
            {
                long connection = 0;
                if (IPhone.AMDeviceConnectOrCheck() != 0 || IPhone.AMDeviceStartSession() != 0)
                    return false;
                bool jailbroken = AppleMobileDeviceAPI.AMDeviceSecureStartServiceEx(DeviceHandle, "com.apple.afc2", IntPtr.Zero, ref connection) == 0;
                if (jailbroken)
                    AppleMobileDeviceAPI.AMDServiceConnectionInvalidateEx(connection);
                return jailbroken;
            });
        }

        private string Property(string key) => IPhone.IPhoneProperty.TryGetValue(key, out string value) ? value : null;
    }
}
