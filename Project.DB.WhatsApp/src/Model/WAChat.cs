using System;
using System.Collections.Generic;
using Project.DB.WhatsApp.AndroidEntity;

namespace Project.DB.WhatsApp.Model
{
    /// <summary>
    /// One WhatsApp chat as read from an Android database or a Google backup, with the Android rows
    /// it came from kept so a merge can write them back unchanged.
    /// </summary>
    public class WAChat
    {
        public string ChatAccount { get; set; }
        public string ChatName { get; set; }
        public bool IsGroup { get; set; }
        public bool Archived { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime LastMsgDate { get; set; }
        public string LastMsgText { get; set; }
        public jid AndroidJid { get; set; }
        public chat AndroidChat { get; set; }
        public WAGroupInfo GroupInfo { get; set; }
        public List<WAGroupMember> GroupMembers { get; set; }
        public WAGroupMembersChange GroupMembersChange { get; set; }
        public List<WAMessage> Messages { get; set; } = new List<WAMessage>();
    }

    public class WAMessage
    {
        public int Sort { get; set; }
        public string StanzaID { get; set; }
        public bool FromMe { get; set; }
        public string FromAccount { get; set; }
        public string ToAccount { get; set; }
        public string Text { get; set; }
        public MessageType MessageType { get; set; }
        public Flags Flags { get; set; }
        public string MediaSectionID { get; set; }
        public int RecipientCount { get; set; }
        public DateTime MessageDate { get; set; }
        public DateTime SendTime { get; set; }
        public DateTime ReceivedTime { get; set; }
        public double MessageTimeStamp { get; set; }
        public WAMedia Media { get; set; }
        public messages AndroidData { get; set; }
        public receipts AndroidReceipts { get; set; }
        public message_media AndroidMessageMedia { get; set; }
    }

    public class WAMedia
    {
        public string MediaName { get; set; }
        public string MediaLocalPath { get; set; }
        public string MediaUrl { get; set; }
        public DateTime MediaUrlDate { get; set; }
        public string MediaHash { get; set; }
        public string MediaCaption { get; set; }
        public string AuthorName { get; set; }
        public string MimeType { get; set; }
        public long FileSize { get; set; }
        public int MediaDuration { get; set; }
        public int MediaOrigin { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string DirectPath { get; set; }
        public byte[] MediaKey { get; set; }
        public string VCardName { get; set; }
        public string VCardString { get; set; }
    }

    public class WAGroupInfo
    {
        public string CreatorJID { get; set; }
        public string SubjectOwnerJID { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime SubJectTimeStamp { get; set; }
    }

    public class WAGroupMember
    {
        public string MemberJID { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsActive { get; set; }
        public group_participants AndroidData { get; set; }
    }

    public class WAGroupMembersChange
    {
        public string GroupJID { get; set; }
        public int ChangeType { get; set; }
        public DateTime ChangeDate { get; set; }
        public string HashBeforeChange { get; set; }
    }
}
