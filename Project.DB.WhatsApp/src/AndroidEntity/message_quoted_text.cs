/*
 * Pairs a message_row_id with an optional byte array and does nothing more.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_quoted_text
    /// </summary>
    public class message_quoted_text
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
        private byte[] _thumbnail;
        /// <summary>
        /// The setter keeps the caller's array reference and the getter hands the same array back.
        /// Changing its bytes afterwards changes what this object holds. Null is allowed.
        /// </summary>
        public byte[] thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; }
        }
    }
}
