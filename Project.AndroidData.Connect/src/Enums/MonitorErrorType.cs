namespace Project.AndroidData.Connect.Enums
{
    /// <summary>
    /// 监测错误信息
    /// </summary>
    public enum MonitorErrorType
    {
        /// <summary>
        /// 客户端APk不可用
        /// </summary>
        Apk_NotAvailable,
        /// <summary>
        /// 客户端APk不存在
        /// </summary>
        Apk_NotExists,
        /// <summary>
        /// 客户端Apk与设备不匹配
        /// </summary>
        Apk_NotMatch,
        /// <summary>
        /// 获取Apk包信息失败
        /// </summary>
        Apk_GetInfoFailed,
        /// <summary>
        /// 注册USB设备连接失败，请尝试更新您的USB驱动
        /// </summary>
        USB_RegistConnectionFailed,
        Crash,
        MonitorNotFind
    }
}
