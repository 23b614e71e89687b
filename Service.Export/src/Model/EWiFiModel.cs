namespace Service.Export.Model
{
    /// <summary>
    /// One saved Wi-Fi network, with its name and password.
    /// </summary>
    public class EWiFiModel : EModelBase
    {
        /// <summary>
        /// Wifi 账户
        /// </summary>
        public string WifiName { get; set; }
        /// <summary>
        /// Wifi 密码
        /// </summary>
        public string Password { get; set; }
    }
}
