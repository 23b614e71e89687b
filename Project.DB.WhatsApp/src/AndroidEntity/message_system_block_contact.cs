/*
 * Keeps a message_row_id and a nullable is_blocked value as plain properties.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system_block_contact
    /// </summary>
    public class message_system_block_contact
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
        private long? _is_blocked;
        /// <summary>
        /// Typed as long? rather than bool, so it can hold null or any number. Callers decide which
        /// values count as true.
        /// </summary>
        public long? is_blocked
        {
            get { return _is_blocked; }
            set { _is_blocked = value; }
        }
    }
}
