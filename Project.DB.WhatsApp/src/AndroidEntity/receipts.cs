/*
 * Stores a required _id with three strings (key_remote_jid, key_id and remote_resource) and three
 * nullable timestamps. Unlike receipt_user and receipt_device, it names its message by string keys
 * rather than a message_row_id. Nothing converts between the two styles.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///receipts
    /// </summary>
    public class receipts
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
        /// Nullable:True
        /// </summary>           
        private string _key_remote_jid;
        /// <summary>
        /// Null or empty is accepted. Nothing checks that key_remote_jid and key_id are set
        /// together.
        /// </summary>
        public string key_remote_jid
        {
            get { return _key_remote_jid; }
            set { _key_remote_jid = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _key_id;
        /// <summary>
        /// Held as a string, so matching it takes an exact text comparison.
        /// </summary>
        public string key_id
        {
            get { return _key_id; }
            set { _key_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _remote_resource;
        /// <summary>
        /// Any string or null, stored verbatim.
        /// </summary>
        public string remote_resource
        {
            get { return _remote_resource; }
            set { _remote_resource = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _receipt_device_timestamp;
        /// <summary>
        /// Each timestamp is a raw long? with no unit applied. Null means not recorded.
        /// </summary>
        public long? receipt_device_timestamp
        {
            get { return _receipt_device_timestamp; }
            set { _receipt_device_timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _read_device_timestamp;
        /// <summary>
        /// Independent of receipt_device_timestamp, and no order between them is enforced.
        /// </summary>
        public long? read_device_timestamp
        {
            get { return _read_device_timestamp; }
            set { _read_device_timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _played_device_timestamp;
        /// <summary>
        /// May be set while the other two stay null, since each is written on its own.
        /// </summary>
        public long? played_device_timestamp
        {
            get { return _played_device_timestamp; }
            set { _played_device_timestamp = value; }
        }
    }
}
