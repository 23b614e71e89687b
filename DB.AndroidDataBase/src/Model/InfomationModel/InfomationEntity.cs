namespace DB.AndroidDataBase.Model.InfomationModel
{
    /// <summary>
    /// 信息类型
    /// </summary>
    public enum MessageTypeEnum
    {
        /// <summary>
        /// Matches media_wa_type in the messages table. Text (0) is the default when the column is
        /// null.
        /// </summary>
        Text = 0,
        Image = 1,
        Recording = 2,
        Video = 3,
        /// <summary>
        /// Values are not contiguous: 6, 7, 10, 11 and 12 have no name, so such rows keep their raw
        /// number.
        /// </summary>
        Contact = 4,
        ShareLocation = 5,
        Document = 9,
        /// <summary>
        /// Declared after Document (9), but its value is 8, so declaration order is not value
        /// order.
        /// </summary>
        FaceTimeCall = 8,
        Gif = 13,

        /// <summary>
        /// 未知
        /// </summary>
        Unkown = 14,
    }

    /// <summary>
    /// 来电记录类型
    /// </summary>
    public enum CallingFlags
    {
        /// <summary>
        /// Silent/SendToVoicemail is Enable
        /// </summary>
        Unkonw = 0x00,

        /// <summary>
        /// Missed calls
        /// </summary>
        MissedCall = 0x01,

        /// <summary>
        /// Incoming calls
        /// </summary>
        IncomingCall = 0x02,

        /// <summary>
        /// Out going calls
        /// </summary>
        OutgoingCall = 0x03,

        /// <summary>
        /// The other guy canceled the call
        /// </summary>
        CanceledCall = 0x04,

        /// <summary>
        /// 语音来电 
        /// </summary>
        VoiceCall = 0x05,

        /// <summary>
        /// 阻止电话
        /// </summary>
        CallBlock = 0x06,

        // The names the recover module's call log reader uses.
        OutComming = OutgoingCall,
        Missed = MissedCall,
        Incomming = IncomingCall,
        Rejected = CanceledCall
    }
}
