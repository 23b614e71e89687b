using DB.AndroidDataBase.Model;
using System.Linq;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    /// <summary>
    /// Message row model; only the mapped properties are filled by Query, and the media fields are
    /// set afterwards.
    /// </summary>
    public class WAMessageModel
    {
        private int _id;
        /// <summary>
        /// message ID
        /// </summary>
        public int Id 
        {
            get { return _id; }
            set { _id = value; }
        }

        private bool _isDeleted = false;
        public bool IsDeleted 
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        private string _keyId = "";
        public string KeyId 
        {
            get { return _keyId; }
            set { _keyId = value; }
        }

        private string _keyRemoteJid = "";
        /// <summary>
        /// chat contact
        /// </summary>
        [PropertyMapping(MatchName = "key_remote_jid")]
        public string KeyRemoteJid 
        {
            get { return _keyRemoteJid; }
            set { _keyRemoteJid = value; }
        }
        private int _isFromMe;
        /// <summary>
        /// send and receive
        /// 1 is from me
        /// 0  is to me
        /// </summary>
        public int IsFromMe
        {
            get { return _isFromMe; }
            set { _isFromMe = value; }
        }

        /// <summary>
        /// key_from_me as read by Query (SQLite integers arrive as Int64)
        /// </summary>
        [PropertyMapping(MatchName = "key_from_me")]
        public long IsFromMeRaw
        {
            get { return _isFromMe; }
            set { _isFromMe = (int)value; }
        }

        private string _msgText = "";
        /// <summary>
        /// message content
        /// </summary>
        [PropertyMapping(MatchName = "data")]
        public string MsgText 
        {
            get { return _msgText; }
            set { _msgText = value; }
        }

        private long _msgDate;
        /// <summary>
        /// Long because SQLite integers are read as Int64; an int property would make SetValue
        /// throw and abandon the row's remaining columns.
        /// </summary>
        [PropertyMapping(MatchName = "timestamp")]
        public long MsgDate 
        {
            get { return _msgDate; }
            set { _msgDate = value; }
        }

        private string _remoteResource = "";
        /// <summary>
        /// remote_resource:sender
        /// </summary>
        [PropertyMapping(MatchName = "remote_resource")]
        public string RemoteResource 
        {
            get { return _remoteResource; }
            set { _remoteResource = value; }
        }

        private int _msgType;
        /// <summary>
        /// message type
        /// what's app message status 0,1,2,3,4,5,8,9,13
        /// 0  message
        /// 1  image
        /// 2  video
        /// 3  voice recording
        /// 4  contact card
        /// 5 location
        /// 8 video chat
        /// 13 GIF
        /// </summary>
        public int MsgType 
        {
            get { return _msgType; }
            set { _msgType = value; }
        }

        /// <summary>
        /// media_wa_type as read by Query (SQLite integers arrive as Int64)
        /// </summary>
        [PropertyMapping(MatchName = "media_wa_type")]
        public long MsgTypeRaw
        {
            get { return _msgType; }
            set { _msgType = (int)value; }
        }
        /// <summary>
        /// Only codes listed in the check are cast to the enum; anything else, such as 6 or 7,
        /// returns Unkown so no undefined enum value escapes.
        /// </summary>
        public MessageTypeEnum MessageType {
            get {
                if (this.MsgType == 0 || this.MsgType == 1 || this.MsgType == 2 || this.MsgType == 3 || this.MsgType == 4 || this.MsgType == 5 || this.MsgType == 8 || this.MsgType == 9 || this.MsgType == 13) {
                    return (MessageTypeEnum)this.MsgType;
                }
                return MessageTypeEnum.Unkown;
            }
        }
        private string _thumbImage = "";
        /// <summary>
        /// thumb_image
        /// </summary>
        public string ThumbImage 
        {
            get { return _thumbImage; }
            set { _thumbImage = value; }
        }

        private byte[] _thumbnailImg ;
        /// <summary>
        /// base64 image
        /// </summary>
        [PropertyMapping(MatchName = "raw_data")]
        public byte[] ThumbnailImg 
        {
            get { return _thumbnailImg; }
            set { _thumbnailImg = value; }
        }

        private string _mediaURL = "";
        /// <summary>
        /// media_url:local save image url
        /// </summary>
        public string MediaURL 
        {
            get { return _mediaURL; }
            set { _mediaURL = value; }
        }

        private string _mediaName = "";
        /// <summary>
        /// media_name[StorageName]
        /// </summary>
        public string MediaName 
        {
            get { return _mediaName; }
            set { _mediaName = value; }
        }

        private string _mediaCaption = "";
        /// <summary>
        /// media_caption:Send notes
        /// </summary>
        public string MediaCaption 
        {
            get { return _mediaCaption; }
            set { _mediaCaption = value; }
        }

    }
}
