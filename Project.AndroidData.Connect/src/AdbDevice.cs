namespace Project.AndroidData.Connect
{
    /// <summary>
    /// Android 设备
    /// </summary>
    public class AdbDevice : UsbDevice
    {
        #region 属性

        /// <summary>
        /// 设备 SN
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// WebSocket 通道
        /// </summary>
        public object WebSocket { get; set; }

        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 连接 IP
        /// </summary>
        public string SocketIP { get; set; }

        /// <summary>
        /// Root 名
        /// </summary>
        public string RootName { get; set; }

        /// <summary>
        /// 设备信息
        /// </summary>
        public DeviceInfo DeviceInfo { get; set; }

        /// <summary>
        ///  SDK 之间隔离
        /// </summary>
        public string CleanSocketIP { get; set; }

        #endregion

    }
}
