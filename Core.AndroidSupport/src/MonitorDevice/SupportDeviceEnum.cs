namespace Core.AndroidSupport.MonitorDevice
{
    /// <summary>
    /// 支持设备
    /// </summary>
    public enum SupportDeviceEnum
    {
        /// <summary>
        /// 支持所有
        /// </summary>
        ALL = 0,
        /// <summary>
        /// 三星
        /// </summary>
        SAMSUNG = 1,
        /// <summary>
        /// 华为
        /// </summary>
        HUAWEI = 2,
        /// <summary>
        /// HTC
        /// </summary>
        HTC = 3,
        /// <summary>
        /// GOOGLE
        /// </summary>
        GOOGLE = 4,
        /// <summary>
        /// Sony
        /// </summary>
        Sony = 5
    }
}
