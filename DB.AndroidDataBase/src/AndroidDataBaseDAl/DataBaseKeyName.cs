namespace DB.AndroidDataBase.AndroidDataBaseDAl
{
    /// <summary>
    /// 表关键词
    /// </summary>
    public static class DataBaseKeyName
    {
        #region 短信
        /// <summary>
        /// 短消息数据库标识
        /// </summary>
        public const string MESSAGE_KEY_NAME = "mmssms.db";

        /// <summary>
        /// 摩托罗拉等短消息数据库标识
        /// </summary>
        public const string MESSAGE_KEY_JOURNAL_NAME = "mmssms.db-journal";

        /// <summary>
        /// Google短消息数据库标识
        /// </summary>
        public const string MESSAGE_Google_KEY_NAME = "bugle_db";

        /// <summary>
        /// Google短消息数据库标识
        /// </summary>
        public const string MESSAGE_Google_KEY_JOURNAL_NAME = "bugle_db-journal";
        #endregion

        #region 联系人

        /// <summary>
        /// 联系人数据库标识
        /// </summary>
        public const string CONTACT_KEY_NAME = "contacts2.db";

        #endregion 联系人

        #region 通话记录

        /// <summary>
        /// Google通话记录数据库标识
        /// </summary>
        public const string CALL_Google_KEY_NAME = "calllog.db";

        #endregion

        #region  日程表
        /// <summary>
        /// 日程表数据库标识
        /// </summary>
        public const string CALENDAR_KEY_NAME = "calendar.db";
        #endregion

        #region　WhatsApp
        /// <summary>
        /// WhatsApp数据库标识
        /// </summary>
        public const string WHATSAPP_KEY_NAME = "msgstore.db";

        /// <summary>
        /// LINE 
        /// </summary>
        public const string LINE_KEY_NAME = "naver_line";

        /// <summary>
        /// WhatsApp联系人路径
        /// </summary>
        public const string WHATSAPPContact_KEY_NAME = "wa.db";
        #endregion
    }
}
