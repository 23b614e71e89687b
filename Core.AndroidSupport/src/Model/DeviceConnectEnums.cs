/*
 * Connection type and adb state of a device.
 */
namespace Core.AndroidSupport.Model
{
    public enum DeviceConnectEnum
    {
        USB = 0,
        WiFi = 1,
        ERROR = 2
    }

    /// <summary>
    /// 当前状态
    /// </summary>
    public enum DeviceStatus
    {
        Online,
        Offline,
        Unauthorized,
        /// <summary>
        /// The fallback createDevice uses for any adb state other than device, offline or
        /// unauthorized.
        /// </summary>
        Unknow
    }
}
