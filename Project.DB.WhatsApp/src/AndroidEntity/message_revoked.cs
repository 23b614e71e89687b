/*
 * Records a message_row_id together with an optional revoked_key_id string, with no logic beyond
 * storing them.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_revoked
    /// </summary>
    public class message_revoked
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
        private string _revoked_key_id;
        /// <summary>
        /// Any string is accepted, including an empty one. Null is the only way to show that no key
        /// id is present.
        /// </summary>
        public string revoked_key_id
        {
            get { return _revoked_key_id; }
            set { _revoked_key_id = value; }
        }
    }
}
