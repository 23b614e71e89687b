/*
 * Holds a required _id with three nullable row ids, vcard_jid_row_id, vcard_row_id and
 * message_row_id. It stores only the numbers, not the records they point to.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_vcard_jid
    /// </summary>
    public class message_vcard_jid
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
        private long? _vcard_jid_row_id;
        /// <summary>
        /// Null means no id. 0 is a separate value and is stored as given.
        /// </summary>
        public long? vcard_jid_row_id
        {
            get { return _vcard_jid_row_id; }
            set { _vcard_jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _vcard_row_id;
        /// <summary>
        /// Nothing checks that vcard_row_id and message_row_id agree with a matching vcard record.
        /// Keeping them consistent is up to whoever fills the object.
        /// </summary>
        public long? vcard_row_id
        {
            get { return _vcard_row_id; }
            set { _vcard_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _message_row_id;
        public long? message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }
    }
}
