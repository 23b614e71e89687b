namespace Project.AndroidData.Connect.Enums
{
    /// <summary>
    /// 连接状态供界面提示
    /// </summary>
    public enum ConnectMessageType
    {
        /// <summary>
        /// 安装软件中,第一次接入手机需要耗时一定时间，请耐心等待。
        /// </summary>
        InstallingApk,
        /// <summary>
        /// 正在查询手机数据，获取时间需要30秒至2分不等
        /// </summary>
        StartupApp,

        /// <summary>
        /// 连接成功，正在等待设备ROOT...
        /// </summary>
        Radar_Allow,

        /// <summary>
        /// 检测到您从未连接过该手机，正在为您安装手机驱动...
        /// </summary>
        InstallADBDriver,
        /// <summary>
        /// 驱动已安装，请重新连接手机，如若仍失败重启手机
        /// </summary>
        InstallADBDriverSuccessfully,
        AppMonitorInstalling,
        AppMonitorStarting,
        DriverList,
        // Messages the pages and the connecting animation answer, for the steps of
        // authorizing the computer and of preparing the phone's file manager on some models.
        WaitingAuthorizer,
        AuthorizerSuccessed,
        PreparingMobileFileManager_LAT,
        PreparingMobileFileManager_My_Galaxy,
        PreparingMobileFileManager_SamsungUsMatch,
        // Names the pages use for installing and starting the phone-side app.
        InstallApk = AppMonitorInstalling,
        InstallMobileFileManager = AppMonitorInstalling,
        LanuchApk = AppMonitorStarting,
        PreparingMobileFileManager = AppMonitorStarting
    }
}
