/*
 * Stores one record with a non-nullable _id, an optional message_row_id and a vcard string, as
 * plain properties with no checks.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_quoted_vcard
    /// </summary>
    public class message_quoted_vcard
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long __id;
        /// <summary>
        /// The public property is _id and its backing field is __id, so renaming one does not
        /// rename the other.
        /// </summary>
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
        private long? _message_row_id;
        /// <summary>
        /// Nullable here, unlike _id above, so a record may carry no message_row_id at all.
        /// </summary>
        public long? message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _vcard;
        public string vcard
        {
            get { return _vcard; }
            set { _vcard = value; }
        }
    }
}
