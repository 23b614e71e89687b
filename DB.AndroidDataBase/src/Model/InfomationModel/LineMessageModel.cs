/*
 * Holds one message row. Properties with a PropertyMapping attribute are filled by Query from the
 * column of that name; the rest, including Id, the deletion flag and the attachment fields, keep
 * their defaults unless set directly. String properties start as "" so a missing or NULL column
 * leaves an empty string rather than null.
 */
using DB.AndroidDataBase.Model;
using System;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class LineMessageModel
    {
        /// <summary>
        /// Database Id
        /// </summary>
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Has no mapping, so Query never sets it and every row read starts as not deleted.
        /// </summary>
        private bool _isDeleted = false;
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }
        /// <summary>
        /// Message Type
        /// </summary>
        private int _msgType;
        /// <summary>
        /// Query assigns the reader's value without conversion, so this int is set only when the
        /// type column arrives as Int32. Any other type makes the assignment throw inside Query,
        /// and the row keeps 0 here.
        /// </summary>
        [PropertyMapping(MatchName = "type")]
        public int MsgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }
        private string _chatId = "";
        /// <summary>
        /// Chat Id
        /// </summary>
        [PropertyMapping(MatchName = "chat_id")]
        public string ChatId
        {
            get { return _chatId; }
            set { _chatId = value; }
        }
        private string _fromMid = "";
        /// <summary>
        /// Sender Mid
        /// </summary>
        [PropertyMapping(MatchName = "from_mid")]
        public string FromMid
        {
            get { return _fromMid; }
            set { _fromMid = value; }
        }
        private string _msgText = "";
        /// <summary>
        /// Message Text
        /// </summary>
        [PropertyMapping(MatchName = "content")]
        public string MsgText
        {
            get { return _msgText; }
            set { _msgText = value; }
        }
        /// <summary>
        /// Typed as string, so Query sets it only when created_time arrives as text; a numeric
        /// value fails the same way as described for MsgType.
        /// </summary>
        private string _msgDate = "";
        /// <summary>
        /// Message Timestamp
        /// </summary>
        [PropertyMapping(MatchName = "created_time")]
        public string MsgDate
        {
            get { return _msgDate; }
            set { _msgDate = value; }
        }

        private string _locationName = "";
        [PropertyMapping(MatchName = "location_name")]
        public string LocationName
        {
            get { return _locationName; }
            set { _locationName = value; }
        }

        private string _locationAddress = "";
        [PropertyMapping(MatchName = "location_address")]
        public string LocationAddress
        {
            get { return _locationAddress; }
            set { _locationAddress = value; }
        }

        /// <summary>
        /// The attachment properties carry no mapping and start at 0 or "", so they hold values
        /// only after direct assignment.
        /// </summary>
        private int _isAttachementImage = 0;
        /// <summary>
        /// Attachement
        /// </summary>
        public int IsAttachementImage
        {
            get { return _isAttachementImage; }
            set { _isAttachementImage = value; }
        }

        private int _attachementType = 0;
        /// <summary>
        /// Image type
        /// </summary>
        public int AttachementType
        {
            get { return _attachementType; }
            set { _attachementType = value; }
        }

        private string _attachementLocalUri = "";
        public string AttachementLocalUri
        {
            get { return _attachementLocalUri; }
            set { _attachementLocalUri = value; }
        }
    }
}
