/*
 * Models a chat assembled from several tables: LineChatDALModel holds a chat's fields, its member
 * list and its messages, and LineChatMemberModel links a chat id to a member id and the matching
 * contact. The summaries name the source table and column of each field. Clone copies a chat so
 * its lists can be changed separately.
 */
using System;
using System.Collections.Generic;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class LineChatDALModel
    {
        private string _chatId = "";
        /// <summary>
        /// chat_list —> _id
        /// </summary>
        public string ChatId
        {
            get { return _chatId; }
            set { _chatId = value; }
        }
        private string _ownerMid = "";
        /// <summary>
        /// chat_list —> owner_mid
        /// </summary>
        public string OwnerMid
        {
            get { return _ownerMid; }
            set { _ownerMid = value; }
        }
        /// <summary>
        /// Kept as text, defaulting to "0" rather than empty.
        /// </summary>
        private string _lastCreatedTime = "0";
        /// <summary>
        /// chat_list —> last_created_time
        /// </summary>
        public string LastCreatedTime
        {
            get { return _lastCreatedTime; }
            set { _lastCreatedTime = value; }
        }
        private string _contactNames = "";
        /// <summary>
        /// chat_list —> contactNames
        /// </summary>
        public string ContactNames
        {
            get { return _contactNames; }
            set { _contactNames = value; }
        }
        private string _lastMsgText = "";
        /// <summary>
        /// chat_list —> last_msg_text
        /// </summary>
        public string LastMsgText
        {
            get { return _lastMsgText; }
            set { _lastMsgText = value; }
        }

        /// <summary>
        /// No source column is given; false until set.
        /// </summary>
        private bool _isDeleted = false;
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        /// <summary>
        /// -1 marks a chat whose kind has not been set, since only 0 and 1 have a listed meaning.
        /// </summary>
        private int _type = -1;
        /// <summary>
        /// 0:chat_list, 1：guide
        /// </summary>
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _chatImage = "";
        /// <summary>
        /// image
        /// </summary>
        public string ChatImage
        {
            get { return _chatImage; }
            set { _chatImage = value; }
        }
        private LineContactModel _contactMember;

        public LineContactModel ContactMember
        {
            get { return _contactMember; }
            set { _contactMember = value; }
        }

        /// <summary>
        /// Start as empty lists so Clone and callers can append directly.
        /// </summary>
        private List<LineChatMemberModel> _groupmemberlList = new List<LineChatMemberModel>();

        public List<LineChatMemberModel> GroupmemberlList
        {
            get { return _groupmemberlList; }
            set { _groupmemberlList = value; }
        }

        private List<LineMessageModel> _msgModelList = new List<LineMessageModel>();

        public List<LineMessageModel> MsgModelList
        {
            get { return _msgModelList; }
            set { _msgModelList = value; }
        }

        /// <summary>
        /// Copies every property into a new chat. Strings and values are copied, ContactMember is
        /// the same object in both, and the two lists are new lists holding the same member and
        /// message objects, so adding or removing items on the copy leaves the source lists alone
        /// while edits to a shared item show in both.
        /// </summary>
        public LineChatDALModel Clone()
        {
            LineChatDALModel chat = new LineChatDALModel
            {
                ChatId = ChatId,
                ChatImage = ChatImage,
                ContactMember = ContactMember,
                ContactNames = ContactNames,
                IsDeleted = IsDeleted,
                LastCreatedTime = LastCreatedTime,
                LastMsgText = LastMsgText,
                OwnerMid = OwnerMid,
                Type = Type
            };
            chat.GroupmemberlList.AddRange(GroupmemberlList);
            chat.MsgModelList.AddRange(MsgModelList);
            return chat;
        }
    }
    
    /// <summary>
    /// One chat membership row; ContactMember is null until a contact is attached.
    /// </summary>
    public class LineChatMemberModel
    {
        private string _chatId = "";
        /// <summary>
        /// chatmembers —> chat_id
        /// </summary>
        public string ChatId
        {
            get { return _chatId; }
            set { _chatId = value; }
        }
        private string _mId = "";
        /// <summary>
        /// chatmembers —> m_id
        /// </summary>
        public string MId
        {
            get { return _mId; }
            set { _mId = value; }
        }
        private LineContactModel _contactMember;

        public LineContactModel ContactMember
        {
            get { return _contactMember; }
            set { _contactMember = value; }
        }
    }
}
