/*
 * Holds one chat's scalar values plus a list of GroupMemberModel members and a list of
 * WAMessageModel messages. No property has a PropertyMapping attribute, so Query would leave an
 * instance at its defaults, and values come from direct assignment. Clone produces a copy whose
 * lists are separate but whose member and message objects are shared with the original.
 */
using DB.AndroidDataBase.Model;
using System.Collections.Generic;
namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class WAChatDALModel
    {
        private int _id;
        /// <summary>
        /// CHAT ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _keyRemoteJid = "";
        public string KeyRemoteJid
        {
            get { return _keyRemoteJid; }
            set { _keyRemoteJid = value; }
        }

        private string _subject = "";
        /// <summary>
        /// Group name
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }


        /// <summary>
        /// Like SortTimestamp, starts at 0, so 0 here means never assigned, not a real time.
        /// </summary>
        private long _creation;
        /// <summary>
        /// Create time
        /// </summary>
        public long Creation
        {
            get { return _creation; }
            set { _creation = value; }
        }

        private long _sortTimestamp;
        /// <summary>
        /// Last Message Time
        /// </summary>
        public long SortTimestamp
        {
            get { return _sortTimestamp; }
            set { _sortTimestamp = value; }
        }

        private int _lastMessageTableId;
        /// <summary>
        /// Last Message ID (MessageDAL table ID)
        /// </summary>
        public int LastMessageTableId
        {
            get { return _lastMessageTableId; }
            set { _lastMessageTableId = value; }
        }

        private string _contactNames = "";
        public string ContactNames
        {
            get { return _contactNames; }
            set { _contactNames = value; }
        }

        private string _lastMsgText = "";
        public string LastMsgText
        {
            get { return _lastMsgText; }
            set { _lastMsgText = value; }
        }

        private bool _isDeleted;
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        private string _chatImage = "";
        /// <summary>
        /// Attach File save url
        /// </summary>
        public string ChatImage
        {
            get { return _chatImage; }
            set { _chatImage = value; }
        }


        /// <summary>
        /// Both lists start empty rather than null. Assigning null to either makes Clone throw,
        /// since it passes them to AddRange.
        /// </summary>
        private List<GroupMemberModel> _groupmemberlList = new List<GroupMemberModel>();
        public List<GroupMemberModel> GroupmemberlList
        {
            get { return _groupmemberlList; }
            set { _groupmemberlList = value; }
        }

        private List<WAMessageModel> _msgModelList = new List<WAMessageModel>();
        public List<WAMessageModel> MsgModelList
        {
            get { return _msgModelList; }
            set { _msgModelList = value; }
        }

        /// <summary>
        /// Copies each of the ten scalar properties and builds new lists holding the same element
        /// references. Removing a message from the clone's list leaves the original's list intact,
        /// but changing a WAMessageModel's fields is visible through both chats.
        /// </summary>
        public WAChatDALModel Clone() {

            WAChatDALModel waModel = new WAChatDALModel() {
                ChatImage = ChatImage,
                ContactNames = ContactNames,Creation = Creation,
                Id = Id,IsDeleted = IsDeleted, KeyRemoteJid = KeyRemoteJid,
                LastMessageTableId = LastMessageTableId,LastMsgText = LastMsgText,
                SortTimestamp = SortTimestamp,Subject = Subject
            };
            waModel.MsgModelList.AddRange(this.MsgModelList);
            waModel.GroupmemberlList.AddRange(this.GroupmemberlList);
            return waModel;
        }
    }
}
