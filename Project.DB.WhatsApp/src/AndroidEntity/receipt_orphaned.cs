/*
 * Stores one record with five required members (_id, chat_row_id, from_me, key_id and
 * receipt_device_jid_row_id) and three nullable ones (receipt_recipient_jid_row_id, status and
 * timestamp). It has no message_row_id, only chat_row_id, from_me and key_id. Nothing here
 * resolves those to another record.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///receipt_orphaned
    /// </summary>
    public class receipt_orphaned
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
        private long _chat_row_id;
        public long chat_row_id
        {
            get { return _chat_row_id; }
            set { _chat_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _from_me;
        /// <summary>
        /// A plain long rather than bool, so an unset value reads as 0 and any other number is
        /// stored as given.
        /// </summary>
        public long from_me
        {
            get { return _from_me; }
            set { _from_me = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private string _key_id;
        /// <summary>
        /// Being a string, it starts as null on a new instance, while the other required members
        /// start at 0. The setter also accepts null.
        /// </summary>
        public string key_id
        {
            get { return _key_id; }
            set { _key_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _receipt_device_jid_row_id;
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
        private long? _receipt_recipient_jid_row_id;
        /// <summary>
        /// Nullable, unlike receipt_device_jid_row_id, so a record may have a device id but no
        /// recipient id.
        /// </summary>
        public long? receipt_recipient_jid_row_id
        {
            get { return _receipt_recipient_jid_row_id; }
            set { _receipt_recipient_jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _status;
        public long? status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _timestamp;
        /// <summary>
        /// A raw long with no unit applied. Null means none was recorded.
        /// </summary>
        public long? timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    }
}
