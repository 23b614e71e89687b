/*
 * Holds three required longs, _id, message_row_id and receipt_device_jid_row_id, plus a nullable
 * receipt_device_timestamp.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///receipt_device
    /// </summary>
    public class receipt_device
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
        /// A plain long, so an unset value reads as 0 rather than null and can't be told apart from
        /// an explicit 0.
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
        private long _receipt_device_jid_row_id;
        /// <summary>
        /// Only the id number is held. Resolving it needs a lookup outside this object.
        /// </summary>
        public long receipt_device_jid_row_id
        {
            get { return _receipt_device_jid_row_id; }
            set { _receipt_device_jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _receipt_device_timestamp;
        /// <summary>
        /// The only optional member. Null means no time was recorded, and no unit is applied to the
        /// raw long here.
        /// </summary>
        public long? receipt_device_timestamp
        {
            get { return _receipt_device_timestamp; }
            set { _receipt_device_timestamp = value; }
        }
    }
}
