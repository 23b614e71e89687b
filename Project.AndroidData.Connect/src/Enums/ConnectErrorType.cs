namespace Project.AndroidData.Connect.Enums
{
    /// <summary>
    /// 连接错误类型（左边弹窗）
    /// </summary>
    public enum ConnectErrorType
    {
        /// <summary>
        /// 您已经开启USB调试，请重启手机重新连接
        /// </summary>
        OpenUSBDebug,
        /// <summary>
        /// 软件安装失败，在您的手机找到软件安装APK进行安装后重新连接
        /// </summary>
        InstallAPKFailed,
        /// <summary>
        /// 拒绝安装请手动安装后再重新连接 //不需要重启CalroMex
        /// </summary>
        InstallAPKAfterRefuse,
        /// <summary>
        /// 启动服务失败，请在手机打开或重启后，再重新连接  //不需要重启CalroMex
        /// </summary>
        StartupAppFailed,
        /// <summary>
        /// 您的手机USB连接未授权，拒绝授权需要重启手机重新连接
        /// </summary>
        USBUnauthorized,
        /// <summary>
        /// 确认已经开启USB连接后，请重启设备再重新链接
        /// </summary>
        Offline,
        /// <summary>
        /// 打开文件传输失败， 请在您的设备将 USB 连接方式选为“文件传输” 再重新连接
        /// </summary>
        OpenMTP,
        AppMonitorInstallFailed,
        AppMonitorStartFailed,
        DeviceIncorrectConnect,
        DeviceUnauthorized,
        UsbPermissionDenyAdbHuawei,
        // Errors the connection raises under another name than the shell reads: a phone on USB without USB
        // debugging, one that has not authorized this computer, and an offline one.
        UsbNotOfAndroidDebug = DeviceIncorrectConnect,
        Unauthorized = DeviceUnauthorized,
        DeviceOffline = Offline
    }
}
