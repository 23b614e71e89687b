namespace Project.AndroidData.Connect
{
    /// <summary>
    /// USB 设备
    /// </summary>
    public class UsbDevice
    {
        /// <summary>
        /// VID
        /// </summary>
        public string VID { get; set; }
        /// <summary>
        /// PID
        /// </summary>
        public string PID { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string Brand { get; set; }

    }
}
