namespace Service.Export.ExportFormat
{
    /// <summary>
    /// 当前导出类型
    /// </summary>
    public enum ExportCategoryType
    {
        /// <summary>
        /// One value for each exporter: contacts, calendar, call log, chat and Wi-Fi.
        /// </summary>
        Contact,        //联系人
        Calendar,       //日历
        CallLog,        //通话记录
        Chat,           //聊天记录
        Wifi,           //wifi 密码
        WIFI = Wifi,
    }
}
