/*
 * Couples a message_row_id with a nullable send_count. The class only stores the two values.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_send_count
    /// </summary>
    public class message_send_count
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
        private long? _send_count;
        /// <summary>
        /// The setter does no incrementing or range check. A caller that counts sends must read,
        /// add and write back itself, and must treat null as no count yet.
        /// </summary>
        public long? send_count
        {
            get { return _send_count; }
            set { _send_count = value; }
        }
    }
}
