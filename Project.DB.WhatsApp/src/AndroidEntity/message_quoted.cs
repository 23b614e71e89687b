/*
 * Holds one quoted record: four required longs for the message, its chat, the parent chat and
 * from_me, then optional sender, key, timing, type, origin, text and lookup values. Each property
 * stores and returns its own field with nothing derived, so the values are only as consistent as
 * the code that sets them.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_quoted
    {
        public message_quoted()
        {
        }

        /// <summary>
        /// The four non-nullable longs read 0 until set, so 0 cannot be told apart from a missing
        /// value.
        /// </summary>
        private long _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        private long _chat_row_id;
        /// <summary>
        /// Chat_Row_Id
        /// </summary>
        public long chat_row_id
        {
            get { return _chat_row_id; }
            set { _chat_row_id = value; }
        }

        /// <summary>
        /// Kept separately from chat_row_id; nothing requires the two to match or to differ.
        /// </summary>
        private long _parent_message_chat_row_id;
        /// <summary>
        /// Parent_Message_Chat_Row_Id
        /// </summary>
        public long parent_message_chat_row_id
        {
            get { return _parent_message_chat_row_id; }
            set { _parent_message_chat_row_id = value; }
        }

        /// <summary>
        /// A long rather than a bool; any integer is stored as given.
        /// </summary>
        private long _from_me;
        /// <summary>
        /// From_Me
        /// </summary>
        public long from_me
        {
            get { return _from_me; }
            set { _from_me = value; }
        }

        private long? _sender_jid_row_id;
        /// <summary>
        /// Sender_Jid_Row_Id
        /// </summary>
        public long? sender_jid_row_id
        {
            get { return _sender_jid_row_id; }
            set { _sender_jid_row_id = value; }
        }

        /// <summary>
        /// A plain string; null and empty are both allowed.
        /// </summary>
        private string _key_id;
        /// <summary>
        /// Key_Id
        /// </summary>
        public string key_id
        {
            get { return _key_id; }
            set { _key_id = value; }
        }

        private long? _timestamp;
        /// <summary>
        /// Timestamp
        /// </summary>
        public long? timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        /// <summary>
        /// Nullable here, unlike the non-nullable message_type in message_orphaned_edit, so an
        /// unset value reads null.
        /// </summary>
        private long? _message_type;
        /// <summary>
        /// Message_Type
        /// </summary>
        public long? message_type
        {
            get { return _message_type; }
            set { _message_type = value; }
        }

        private long? _origin;
        /// <summary>
        /// Origin
        /// </summary>
        public long? origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        /// <summary>
        /// Stored as given, with no length limit or trimming.
        /// </summary>
        private string _text_data;
        /// <summary>
        /// Text_Data
        /// </summary>
        public string text_data
        {
            get { return _text_data; }
            set { _text_data = value; }
        }

        private string _payment_transaction_id;
        /// <summary>
        /// Payment_Transaction_Id
        /// </summary>
        public string payment_transaction_id
        {
            get { return _payment_transaction_id; }
            set { _payment_transaction_id = value; }
        }

        /// <summary>
        /// A single long?; nothing here decodes it.
        /// </summary>
        private long? _lookup_tables;
        /// <summary>
        /// Lookup_Tables
        /// </summary>
        public long? lookup_tables
        {
            get { return _lookup_tables; }
            set { _lookup_tables = value; }
        }

    }
}
