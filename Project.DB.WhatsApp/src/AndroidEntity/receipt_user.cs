/*
 * Holds three required longs, _id, message_row_id and receipt_user_jid_row_id, and three nullable
 * timestamps, with no logic. The timestamps are independent, so nothing requires one to be set
 * before another or their values to be in any order.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///receipt_user
    /// </summary>
    public class receipt_user
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long __id;
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _message_row_id;
        /// <summary>
        /// A plain long, so an unset value reads as 0.
        /// </summary>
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
        private long _receipt_user_jid_row_id;
        public long receipt_user_jid_row_id
        {
            get { return _receipt_user_jid_row_id; }
            set { _receipt_user_jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _receipt_timestamp;
        /// <summary>
        /// Any long or null is accepted, and this class applies no unit or epoch.
        /// </summary>
        public long? receipt_timestamp
        {
            get { return _receipt_timestamp; }
            set { _receipt_timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _read_timestamp;
        /// <summary>
        /// Set on its own. The class doesn't require receipt_timestamp to be present first.
        /// </summary>
        public long? read_timestamp
        {
            get { return _read_timestamp; }
            set { _read_timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _played_timestamp;
        /// <summary>
        /// Like the other two timestamps, null means no value and any long is accepted.
        /// </summary>
        public long? played_timestamp
        {
            get { return _played_timestamp; }
            set { _played_timestamp = value; }
        }
    }
}
