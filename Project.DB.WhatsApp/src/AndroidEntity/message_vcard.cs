/*
 * Has the same shape as message_quoted_vcard, a required _id, a nullable message_row_id and a
 * vcard string, but is its own type.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_vcard
    /// </summary>
    public class message_vcard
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
        private long? _message_row_id;
        /// <summary>
        /// Nullable, so a record can exist with no message link. Grouping by message must allow for
        /// null.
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
        /// <summary>
        /// The string is stored verbatim, with no parsing or format check.
        /// </summary>
        public string vcard
        {
            get { return _vcard; }
            set { _vcard = value; }
        }
    }
}
