/*
 * Holds message-list rows read through Query: each mapped property's MatchName names the column
 * whose value Query copies in, and several MatchName values hold comma-separated names. The two
 * Date setters replace values later than the current Unix millisecond count with that count.
 * SMSChatDALModel also carries lists of SMSMessageDALModel details and address strings, and Clone
 * copies them into fresh lists. GoogleMessages is a smaller row holder read the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DB.AndroidDataBase.Model;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    /// <summary>
    /// Message ChatList
    /// </summary>
    public class SMSChatDALModel
    {
        private string _smsText = "";
        /// <summary>
        /// Query compares the whole MatchName with one column name, so this comma-separated list is
        /// matched as a single string.
        /// </summary>
        [PropertyMapping(MatchName = "body,smilext,text,snippet")]
        public string SmsText
        {
            get { return _smsText; }
            set { _smsText = value; }
        }

        private string _address = "";
        [PropertyMapping(MatchName = "address,recipient_address")]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _contactName = "";
        [PropertyMapping(MatchName = "name")]
        public string ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }

        private long _date = 0;
        /// <summary>
        /// ReceiveTime
        /// </summary>
        [PropertyMapping(MatchName = "date,timestamp")]
        public long Date
        {
            get { return _date; }
            set
            {
                // Epoch is 00:00 UTC on 1 Jan 1970, so "now" is measured in Unix milliseconds;
                // the clamp compares raw millisecond values only.
                DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                long nowLong = (long)(DateTime.UtcNow - dtStart).TotalMilliseconds;
                // Any value above the current count is stored as that count: with the clock at N
                // ms, setting N + 5000 stores N, while N − 5000, zero and negatives are kept. A
                // value in seconds is far below the millisecond count and passes unchanged,
                // whereas one in microseconds is replaced by the current time.
                if (value > nowLong)
                {
                    this._date = nowLong;
                }
                else
                {
                    this._date = value;
                }

            }
        }

        /// <summary>
        /// Defaults to -1 and stays -1 when the row has no thread_id column or it is NULL;
        /// ConversationId and CanonicalAddressId behave the same way.
        /// </summary>
        private long _threadId = -1;
        [PropertyMapping(MatchName = "thread_id")]
        public long ThreadId
        {
            get { return _threadId; }
            set { _threadId = value; }
        }

        private long _conversationId = -1;
        [PropertyMapping(MatchName = "conversation_id")]
        public long ConversationId
        {
            get { return _conversationId; }
            set { _conversationId = value; }
        }

        /// <summary>
        /// Message Content Type
        /// application/vnd.wap.multipart.related :Picture or File
        /// text/plain :Text
        /// application/smil :Mms Message
        /// application/vnd.wap.multipart.mixed:Mms Contact Info
        /// application/x-google-mms-smil :Mms Message 
        /// application/vnd.google.panorama360+jpg Moving picture
        /// </summary>
        private string _googleContentType = "";
        [PropertyMapping(MatchName = "content_type")]
        public string GoogleContentType
        {
            get { return _googleContentType; }
            set { _googleContentType = value; }
        }

        private string _ct = "";
        [PropertyMapping(MatchName = "ct")]
        public string CT
        {
            get { return _ct; }
            set { _ct = value; }
        }

        private long _isRead = 0;
        [PropertyMapping(MatchName = "read")]
        public long IsRead
        {
            get { return _isRead; }
            set { _isRead = value; }
        }

        private long _messageType = 0;
        /// <summary>
        /// Message Type
        /// sms for old version
        /// Google version
        /// Read Reports-> 0
        /// Sent Reports -> 1
        /// </summary>
        [PropertyMapping(MatchName = "type,msg_box")]
        public long MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        private long _partMId = 0;
        /// <summary>
        /// Mms Mid
        /// </summary>
        [PropertyMapping(MatchName = "mid")]
        public long PartMId
        {
            get { return _partMId; }
            set { _partMId = value; }
        }

        /// <summary>
        /// Not filled by Query because it has no mapping. It starts empty rather than null, and
        /// Clone relies on that, since AddRange throws ArgumentNullException if this or AddressList
        /// has been set to null.
        /// </summary>
        private List<SMSMessageDALModel> _messageList = new List<SMSMessageDALModel>();
        public List<SMSMessageDALModel> MessageList
        {
            get { return _messageList; }
            set { _messageList = value; }
        }

        private List<string> _addressList = new List<string>();
        public List<string> AddressList
        {
            get { return _addressList; }
            set { _addressList = value; }
        }

        private long _canonicalAddressId = -1;
        /// <summary>
        /// recipient_ids from thread table in Google data
        /// </summary>
        [PropertyMapping(MatchName = "recipient_ids")]
        public long CanonicalAddressId
        {
            get { return _canonicalAddressId; }
            set { _canonicalAddressId = value; }
        }

        /// <summary>
        /// Copies each of the twelve scalar properties through its setter, so Date passes the clamp
        /// again. The value is unchanged unless the clock has moved back, because it was no later
        /// than the clock when first stored. Both lists are new, but MessageList holds the same
        /// SMSMessageDALModel objects, so editing a message through either copy shows in both.
        /// </summary>
        public SMSChatDALModel Clone() {
            SMSChatDALModel scModel = new SMSChatDALModel() {
                Address = Address,CanonicalAddressId = CanonicalAddressId,
                ContactName = ContactName,ConversationId = ConversationId,
                CT = CT,Date = Date,GoogleContentType = GoogleContentType,
                IsRead = IsRead,MessageType = MessageType,PartMId = PartMId,
                SmsText = SmsText,ThreadId = ThreadId
            };
            scModel.AddressList.AddRange(this.AddressList);
            scModel.MessageList.AddRange(this.MessageList);
            return scModel;
        }
    }
    /// <summary>
    /// Row holder for conversation_id, message_status and received_timestamp. conversation_id lands
    /// in ThreadId, which defaults to -1, and Date uses the same future-value clamp as
    /// SMSChatDALModel.Date.
    /// </summary>
    public class GoogleMessages
    { 
        /// <summary>
        /// Google Message Status
        /// 0 Success
        /// -1 Error
        /// </summary>
        private long _messageType;
        [PropertyMapping(MatchName = "message_status")]
        public long MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        private long _threadId = -1;
        [PropertyMapping(MatchName = "conversation_id")]
        public long ThreadId
        {
            get { return _threadId; }
            set { _threadId = value; }
        }

        private long _date = 0;
        /// <summary>
        /// received_timestamp
        /// </summary>
        [PropertyMapping(MatchName = "received_timestamp")]
        public long Date
        {
            get { return _date; }
            set
            {
                DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                long nowLong = (long)(DateTime.UtcNow - dtStart).TotalMilliseconds;
                if (value > nowLong)
                {
                    this._date = nowLong;
                }
                else
                {
                    this._date = value;
                }

            }
        }
    }
}
