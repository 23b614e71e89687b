using System;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    /// <summary>
    /// Message Detail
    /// </summary>
    public class SMSMessageDALModel
    {
        private string _smsText = "";
        public string SmsText
        {
            get { return _smsText; }
            set { _smsText = value; }
        }

        private long _date = 0;
        /// <summary>
        /// ReceiveTime
        /// </summary>
        public long Date
        {
            get { return _date; }
            set { _date = value; }
        }


        private long _isRead = 0;
        /// <summary>
        /// Whether the message has been read
        ///1 is read
        /// 0 is unread
        /// </summary>
        public long IsRead
        {
            get { return _isRead; }
            set { _isRead = value; }
        }

        private long _messageType = 0;
        /// <summary>
        /// Message Type
        /// 0 ：Receive
        /// 1 ：Send
        /// </summary>
        public long MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        /// <summary>
        /// Defaults to 1, so entries that are never set read as text.
        /// </summary>
        private int _smsType = 1;
        /// <summary>
        /// SMS:
        /// 1 Text
        /// </summary>
        public int SmsType
        {
            get { return _smsType; }
            set { _smsType = value; }
        }

        private string _address = "";
        /// <summary>
        /// address for getting sender address.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
    }
}
