/*
 * Holds one row's address, type and msg_id values as read by Query, which matches each MatchName
 * against the table's lowercased column names. Missing or NULL columns leave an empty string or 0;
 * the two numbers are long, so they accept Int64 values from the reader.
 */
using System;
using DB.AndroidDataBase.Model;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    /// <summary>
    /// Sender address
    /// </summary>
    public class AddressDALModel
    {
        private string _address = "";
        [PropertyMapping(MatchName = "address")]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Address Type
        /// </summary>
        private long _messageType = 0;
        [PropertyMapping(MatchName = "type")]
        public long MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        private long _msgId = 0;
        [PropertyMapping(MatchName = "msg_id")]
        public long MsgId
        {
            get { return _msgId; }
            set { _msgId = value; }
        }
    }
}
