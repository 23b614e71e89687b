using System.Collections.Generic;

namespace Project.DB.WhatsApp.Model
{
    /// <summary>
    /// One iPhone chat session as read for export, with its members, group details and messages.
    /// </summary>
    public class ChatSessionModel
    {
        public int ZPK { get; set; }
        public string ChatName { get; set; }
        public int GroupInfo { get; set; }
        public int LastMsgId { get; set; }
        public string LastMsgText { get; set; }
        public int SessionType { get; set; }
        public int UnReadCount { get; set; }
        public decimal LastMessageDate { get; set; }
        public string ContactJid { get; set; }
        public string ChatImage { get; set; }
        public string MyImage { get; set; }
        public List<GroupMemberModel> GroupmemberlList { get; set; } = new List<GroupMemberModel>();
        public GroupInfoModel Groupinfo { get; set; }
        public List<WAMessageModel> MsgModelList { get; set; } = new List<WAMessageModel>();
    }

    public class GroupMemberModel
    {
        public int ZPK { get; set; }
        public string MemberJid { get; set; }
        public int IsAdmin { get; set; }
        public string ContactName { get; set; }
        public int ChatSession { get; set; }
        public string HeadImage { get; set; }
    }

    public class GroupInfoModel
    {
        public int ChatSession { get; set; }
        public string PictureId { get; set; }
        public string PicturePath { get; set; }
        public decimal CreateGroupDate { get; set; }
        public string CreateGroupJid { get; set; }
    }

    public class WAMessageModel
    {
        public int ZPK { get; set; }
        public string ToJID { get; set; }
        public string FromJID { get; set; }
        public string MsgText { get; set; }
        public string PushName { get; set; }
        public string StanzaID { get; set; }
        public int IsFromMe { get; set; }
        public int GroupMemberID { get; set; }
        public int MsgType { get; set; }
        public int MsgStatus { get; set; }
        public int ChatSession { get; set; }
        public int AttachmentItem { get; set; }
        public int GroupEventType { get; set; }
        public double MsgDate { get; set; }
        public WAmessageAttachModel MsgAttachMedia { get; set; }
    }

    /// <summary>
    /// Media of one message; the local paths are filled in once the file is copied from the device.
    /// </summary>
    public class WAmessageAttachModel
    {
        public int AttachZpk { get; set; }
        public int AttachType { get; set; }
        public string AttachUrl { get; set; }
        public string AttachRemark { get; set; }
        public int AttachMsgId { get; set; }
        public string AttachVcardName { get; set; }
        public string AttachVcardString { get; set; }
        public int Duration { get; set; }
        public long AttachFileSize { get; set; }
        public float AttachLatitude { get; set; }
        public float AttachLongitude { get; set; }
        public string AttachDevicePath { get; set; }
        public string AttachThumbDevicePath { get; set; }
        public string AttachLocalPath { get; set; }
        public string AttachLocalThumbPath { get; set; }
    }
}
