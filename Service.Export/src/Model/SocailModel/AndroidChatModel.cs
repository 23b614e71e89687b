using System;
using System.Collections.Generic;

namespace Service.Export.Model.SocailModel
{
    /// <summary>
    /// 安卓的聊天记录实体类
    /// </summary>
    public class AndroidChatModel
    {
        /// <summary>
        /// 收件人
        /// </summary>
        public string Recipient { get; set; }

        /// <summary>
        /// 是否为群
        /// </summary>
        public bool IsGroup { get; set; }

        /// <summary>
        /// 最后一条的聊天内容
        /// </summary>
        public string LastMessage { get; set; }

        /// <summary>
        /// 最后一条聊天时间
        /// </summary>
        public DateTime LastDateTime { get; set; }

        /// <summary>
        /// 所有的聊天记录
        /// </summary>
        public List<SocialMsgModel> MsgModels { get; set; }
    }
}
