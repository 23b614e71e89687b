/*
 * Holds one edit record: a required _id, a key_id string, four required longs, an optional
 * timestamp, a revoked_key_id and an optional retry_count. Each property only stores and returns
 * its own field. The class does no lookups, so matching an instance to anything by key_id is up to
 * the caller.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// _Id
    /// </summary>
    public class message_orphaned_edit
    {
        public message_orphaned_edit()
        {
        }

        private long __id;
        /// <summary>
        /// _Id
        /// </summary>
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        private string _key_id;
        /// <summary>
        /// Key_Id
        /// </summary>
        public string key_id
        {
            get { return _key_id; }
            set { _key_id = value; }
        }

        /// <summary>
        /// from_me, chat_row_id, sender_jid_row_id and message_type are non-nullable, so an unset
        /// one reads 0 and cannot signal absence. from_me is a long rather than a bool, so any
        /// integer is kept.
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

        private long _chat_row_id;
        /// <summary>
        /// Chat_Row_Id
        /// </summary>
        public long chat_row_id
        {
            get { return _chat_row_id; }
            set { _chat_row_id = value; }
        }

        private long _sender_jid_row_id;
        /// <summary>
        /// Sender_Jid_Row_Id
        /// </summary>
        public long sender_jid_row_id
        {
            get { return _sender_jid_row_id; }
            set { _sender_jid_row_id = value; }
        }

        /// <summary>
        /// Nullable: null means no timestamp, which is distinct from 0.
        /// </summary>
        private long? _timestamp;
        /// <summary>
        /// Timestamp
        /// </summary>
        public long? timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        private long _message_type;
        /// <summary>
        /// Message_Type
        /// </summary>
        public long message_type
        {
            get { return _message_type; }
            set { _message_type = value; }
        }

        /// <summary>
        /// A separate string from key_id; nothing checks the two against each other.
        /// </summary>
        private string _revoked_key_id;
        /// <summary>
        /// Revoked_Key_Id
        /// </summary>
        public string revoked_key_id
        {
            get { return _revoked_key_id; }
            set { _revoked_key_id = value; }
        }

        /// <summary>
        /// Only stored; nothing here increments it, so the count changes only when a caller sets a
        /// new value.
        /// </summary>
        private long? _retry_count;
        /// <summary>
        /// Retry_Count
        /// </summary>
        public long? retry_count
        {
            get { return _retry_count; }
            set { _retry_count = value; }
        }
    }
}
