/*
 * Stores two required long values, message_row_id and action_type, and has no nullable members.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system
    /// </summary>
    public class message_system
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
        /// Nullable:False
        /// </summary>           
        private long _action_type;
        /// <summary>
        /// Non-nullable, so an unset action_type reads as 0. The class gives no meaning to
        /// particular numbers and accepts any long.
        /// </summary>
        public long action_type
        {
            get { return _action_type; }
            set { _action_type = value; }
        }
    }
}
