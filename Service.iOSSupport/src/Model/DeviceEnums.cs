namespace Service.iOSSupport.Model
{
    /// <summary>The mode an iOS device is in; the device manager reports devices in normal mode only.</summary>
    public enum DeviceModelEnum { Normal }

    /// <summary>The kind of iOS device, from its DeviceClass value.</summary>
    public enum DeviceClass { Unknown, iPhone, iPad, iPod, AppleTV }
}
