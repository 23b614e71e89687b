/*
 * View models built from the raw entity rows, so that the rest of the program gets plain, mostly
 * non-nullable values. GetChats fills LineChatModel with the chat and user keys, type, unread
 * count and last message. A LineChatModel can also hold a list of LineMessageModel items, and each
 * message may point to a LineAttachModel. In the first four classes the string backing fields
 * start as empty text, so an unset string reads as "" rather than null; the auto-properties of
 * LineCallModel have no such defaults.
 */
using System.Collections.Generic;

namespace calriVio.DB.Line.Model
{
    public class LineChatModel
    {
        /// <summary>
        /// Starts true, so a newly built chat reads as selected until something clears it. Being
        /// nullable, the property can also hold a third, unset state.
        /// </summary>
        bool? _isSelected = true;
        public bool? IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// 朋友、聊天pk
        /// </summary>
        public int A_ZPK { set; get; }

        /// <summary>
        /// 好友pk或聊天pk
        /// </summary>
        public int B_ZPK { set; get; }

        /// <summary>
        /// 类型：0、聊天室，1、朋友；100黑名单
        /// </summary>
        public int ZTYPE
        {
            get { return _zTYPE; }
            set { _zTYPE = value; }
        }
        /// <summary>
        /// GetChats stores the chat row's ZTYPE here and maps null to -1, so -1 can appear beside
        /// the documented values. Because rows with 100 are filtered out in that query, a list from
        /// GetChats never holds 100.
        /// </summary>
        private int _zTYPE;


        /// <summary>
        /// 未读消息数量
        /// </summary>
        public int ZUnRead
        {
            get { return _zunRead; }
            set { _zunRead = value; }
        }
        /// <summary>
        /// GetChats maps a null ZUNREAD to -1. For example, a chat with no stored count reads -1
        /// here, while a stored 0 reads 0.
        /// </summary>
        private int _zunRead;

        /// <summary>
        /// 最后消息时间
        /// </summary>
        public decimal ZLastUpdated
        {
            get { return _zLastupdated; }
            set { _zLastupdated = value; }
        }
        /// <summary>
        /// Filled from the chat's ZLASTUPDATED double through a decimal conversion, with null
        /// replaced by -1, so a chat that has never been updated reads -1.
        /// </summary>
        private decimal _zLastupdated;

        /// <summary>
        /// 最后一条消息
        /// </summary>
        public string ZLastMessage
        {
            get { return _zLastMessage; }
            set { _zLastMessage = value; }
        }
        /// <summary>
        /// The "" default lasts only until a setter runs. GetChats assigns the chat's ZLASTMESSAGE
        /// directly, so a null column leaves this null.
        /// </summary>
        private string _zLastMessage = "";

        /// <summary>
        /// 朋友ID编码
        /// </summary>
        public string MId
        {
            get { return _mId; }
            set { _mId = value; }
        }
        /// <summary>
        /// GetChats copies the chat row's ZMID here, the same value it uses to join to the user
        /// table.
        /// </summary>
        private string _mId = "";

        /// <summary>
        /// 用户类型
        /// </summary>
        public int ZUserType
        {
            get { return _zuserType; }
            set { _zuserType = value; }
        }
        /// <summary>
        /// GetChats does not set this, so every chat it returns keeps 0.
        /// </summary>
        private int _zuserType;

        public string ZNAME
        {
            get { return _zname; }
            set { _zname = value; }
        }
        /// <summary>
        /// GetChats fills this from the joined user's ZNAME. When no user matches, the left join
        /// gives null, which replaces the "" default.
        /// </summary>
        private string _zname = "";

        public string ZPictureUrl
        {
            get { return _zpictureUrl; }
            set { _zpictureUrl = value; }
        }
        /// <summary>
        /// Filled by GetChats from the joined user's ZPICTUREURL, so it can become null in the same
        /// way as ZNAME.
        /// </summary>
        private string _zpictureUrl = "";

        public string ChatImage
        {
            get { return _chatImage; }
            set { _chatImage = value; }
        }
        /// <summary>
        /// GetChats does not set this, so it stays "" unless other code assigns it.
        /// </summary>
        private string _chatImage = "";

        public List<LineMessageModel> MsgModelList
        {
            get { return _msgModelList; }
            set { _msgModelList = value; }
        }
        /// <summary>
        /// Starts as an empty list, so callers can add messages without creating a list first. The
        /// setter accepts null, and MessageCount handles that case.
        /// </summary>
        private List<LineMessageModel> _msgModelList = new List<LineMessageModel>();

        public int MessageCount
        {
            get
            {
                // Returns 0 both for an empty list and for a list set to null, so the count alone
                // cannot tell those two cases apart.
                int cnt = 0;
                if (MsgModelList != null)
                {
                    cnt = MsgModelList.Count;
                }

                return cnt;
            }
        }

        /// <summary>
        /// A plain auto-property with no link to MsgModelList or IsGroupMember; GetChats leaves it
        /// at 0.
        /// </summary>
        public int GroupMemberCount
        {
            get;
            set;
        }

        public bool IsGroupMember
        {
            get { return _isGroupMember; }
            set { _isGroupMember = value; }
        }
        /// <summary>
        /// Public backing field. GetChats sets the property from whether the chat row's ZTYPE
        /// equals 0, matching the value the ZTYPE documentation gives for chat rooms.
        /// </summary>
        public bool _isGroupMember;
    }

    /// <summary>
    /// One entry of LineChatModel.MsgModelList. Its properties share names with ZMESSAGE columns
    /// but are non-nullable, so a null column has to be turned into a default before it is stored
    /// here.
    /// </summary>
    public class LineMessageModel
    {
        /// <summary>
        /// 消息pk
        /// </summary>
        public int ZPK { set; get; }

        /// <summary>
        /// 消息类型
        /// </summary>
        public int ZContentType
        {
            get { return _zcontentType; }
            set { _zcontentType = value; }
        }
        private int _zcontentType;

        public int ZReadCount
        {
            get { return _zreadCount; }
            set { _zreadCount = value; }
        }
        private int _zreadCount;

        public string ZID
        {
            get { return _zid; }
            set { _zid = value; }
        }
        private string _zid = "";

        public int ZSendStatus
        {
            get { return _zsendStatus; }
            set { _zsendStatus = value; }
        }
        private int _zsendStatus;


        public double ZTimeStamp
        {
            get { return _ztimeStamp; }
            set { _ztimeStamp = value; }
        }
        /// <summary>
        /// Held as a double while ZMESSAGE.ZTIMESTAMP is a nullable int, and every int value fits
        /// in a double without loss.
        /// </summary>
        private double _ztimeStamp;

        public int ZChat
        {
            get { return _zchat; }
            set { _zchat = value; }
        }
        private int _zchat;

        public int ZSender
        {
            get { return _zsender; }
            set { _zsender = value; }
        }
        private int _zsender;

        public int ZMessageType
        {
            get { return _zmessageType; }
            set { _zmessageType = value; }
        }
        /// <summary>
        /// An int, whereas ZMESSAGE.ZMESSAGETYPE is a string, so filling this from that column
        /// needs a conversion.
        /// </summary>
        private int _zmessageType;

        public string MsgText
        {
            get { return _msgText; }
            set { _msgText = value; }
        }
        private string _msgText = "";
        public byte[] ZContentMetaData
        {
            get { return _zcontentMetaData; }
            set { _zcontentMetaData = value; }
        }
        /// <summary>
        /// Has no default value, so it stays null until a metadata blob is assigned.
        /// </summary>
        private byte[] _zcontentMetaData;

        public LineAttachModel MsgAttachment
        {
            get { return _msgAttachment; }
            set { _msgAttachment = value; }
        }
        /// <summary>
        /// Null until an attachment is assigned, so readers must check for null before using the
        /// attachment's paths.
        /// </summary>
        private LineAttachModel _msgAttachment;

        public bool IsRevoverChecked { get; set; }

        /// <summary>
        /// The setters are internal, so only code inside this assembly can fill the coordinates;
        /// code elsewhere can only read them. Float matches the type of ZMESSAGE.ZLATITUDE and
        /// ZLONGITUDE.
        /// </summary>
        public float ZLongitude { get; internal set; }
        public float ZLatitude { get; internal set; }
    }

    /// <summary>
    /// Group view model. ZID here is an int while ZGROUP.ZID is a string, and ZCreatedTime is a
    /// decimal while ZGROUP.ZCREATEDTIME is a double.
    /// </summary>
    public class GroupModel
    {
        public int ZID
        {
            get { return _zid; }
            set { _zid = value; }
        }
        private int _zid;

        public decimal ZCreatedTime
        {
            get { return _zcreatedTime; }
            set { _zcreatedTime = value; }
        }
        private decimal _zcreatedTime;

        public string ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }
        private string _contactName = "";

        public string ZPictureStatus
        {
            get { return _zpictureStatus; }
            set { _zpictureStatus = value; }
        }
        private string _zpictureStatus = "";

    }

    /// <summary>
    /// Describes one message attachment. Its path and title strings default to "", so they can be
    /// compared or joined without null checks.
    /// </summary>
    public class LineAttachModel
    {
        public string AttachMsgId
        {
            get { return _attachMsgId; }
            set { _attachMsgId = value; }
        }
        private string _attachMsgId = "";

        public string AttachLocalPath
        {
            get { return _attachLocalPath; }
            set { _attachLocalPath = value; }
        }
        private string _attachLocalPath = "";

        public string AttachPath
        {
            get { return _attachPath; }
            set { _attachPath = value; }
        }
        private string _attachPath = "";

        public string AttachThumbPath
        {
            get { return _attachThumbPath; }
            set { _attachThumbPath = value; }
        }
        private string _attachThumbPath = "";

        public string AttachTitle
        {
            get { return _attachTitle; }
            set { _attachTitle = value; }
        }
        private string _attachTitle = "";

        public long AttachFileSize
        {
            get { return _attachFileSize; }
            set { _attachFileSize = value; }
        }
        /// <summary>
        /// A long, so sizes above int.MaxValue (2,147,483,647 bytes) still fit.
        /// </summary>
        private long _attachFileSize;

        public int AttachType
        {
            get { return _attachType; }
            set { _attachType = value; }
        }
        /// <summary>
        /// Starts at -1, so an attachment whose type was never set is distinct from one with type
        /// code 0.
        /// </summary>
        private int _attachType = -1;
    }

    /// <summary>
    /// Call record built from auto-properties only. Its strings start null, CallDate stays a raw
    /// double and Duration a float, and no conversion is done here.
    /// </summary>
    public class LineCallModel
    {
        public string PhoneNumber { get; set; }

        public double CallDate { get; set; }

        public string FullName { get; set; }

        public float Duration { get; set; }

        public string ContactID { get; set; }
    }
}
