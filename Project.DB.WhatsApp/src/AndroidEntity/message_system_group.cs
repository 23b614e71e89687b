/*
 * Holds a message_row_id and a nullable is_me_joined value, stored without checks.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system_group
    /// </summary>
    public class message_system_group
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
        private long? _is_me_joined;
        /// <summary>
        /// A long? rather than a bool, so null, 0 and other numbers are all accepted. Any reading
        /// of them as a flag is left to callers.
        /// </summary>
        public long? is_me_joined
        {
            get { return _is_me_joined; }
            set { _is_me_joined = value; }
        }
    }
}
