/*
 * Pairs a message_row_id with a jid_row_id and carries a required _id of its own; each property is
 * a direct field pass-through.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// _Id
    /// </summary>
    public class message_mentions
    {
        public message_mentions()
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

        /// <summary>
        /// Both row ids are nullable and either may be null on its own; nothing here prevents
        /// duplicates across instances.
        /// </summary>
        private long? _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long? message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        private long? _jid_row_id;
        /// <summary>
        /// Jid_Row_Id
        /// </summary>
        public long? jid_row_id
        {
            get { return _jid_row_id; }
            set { _jid_row_id = value; }
        }

    }
}
