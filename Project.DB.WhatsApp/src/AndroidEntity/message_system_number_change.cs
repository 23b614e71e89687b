/*
 * Keeps a message_row_id with two nullable row ids, old_jid_row_id and new_jid_row_id, as plain
 * properties.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system_number_change
    /// </summary>
    public class message_system_number_change
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _message_row_id;
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _old_jid_row_id;
        /// <summary>
        /// Nothing stops old and new from holding the same value, or either one from being null.
        /// The class does not compare them.
        /// </summary>
        public long? old_jid_row_id
        {
            get { return _old_jid_row_id; }
            set { _old_jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _new_jid_row_id;
        /// <summary>
        /// Only a long? id is kept, not the record it refers to, so resolving it needs a separate
        /// lookup by the caller.
        /// </summary>
        public long? new_jid_row_id
        {
            get { return _new_jid_row_id; }
            set { _new_jid_row_id = value; }
        }
    }
}
