namespace Service.iOSSupport.Model
{
    /// <summary>The mode an iOS device is in: normal, recovery or DFU.</summary>
    public enum DeviceModelEnum { Normal, Recovery, DFU }

    /// <summary>The kind of iOS device, from its DeviceClass value.</summary>
    public enum DeviceClass { Unknown, iPhone, iPad, iPod, AppleTV }
}
