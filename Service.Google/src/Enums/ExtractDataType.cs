namespace Service.Google.Enums
{
    /// <summary>
    /// 提取数据类型
    /// </summary>
    public enum ExtractDataType
    {
        none,
        /// <summary>
        /// WhatsApp
        /// </summary>
        Whatsapp,
        /// <summary>
        /// Google备份数据
        /// </summary>
        GoogleBackup,
        /// <summary>
        /// 谷歌云盘数据
        /// </summary>
        GoogleCloud,
        // Named by the Extract module.
        SocialResotre,
        SocialExtraction,
        SocialTakeout,
        // The name the recover module uses for Whatsapp.
        WhatsApp = Whatsapp
    }
}
