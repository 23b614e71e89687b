/*
 * Pairs two nullable longs, message_row_id and user_jid_row_id, with no key member that must be
 * set.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system_chat_participant
    /// </summary>
    public class message_system_chat_participant
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _message_row_id;
        /// <summary>
        /// Both members are long? here, so a new instance has no non-null value at all. Nothing
        /// identifies it until one of them is assigned.
        /// </summary>
        public long? message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _user_jid_row_id;
        public long? user_jid_row_id
        {
            get { return _user_jid_row_id; }
            set { _user_jid_row_id = value; }
        }
    }
}
