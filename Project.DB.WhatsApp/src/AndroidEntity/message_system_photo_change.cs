/*
 * Stores a message_row_id with a nullable new_photo_id string and two optional byte arrays,
 * old_photo and new_photo.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system_photo_change
    /// </summary>
    public class message_system_photo_change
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
        private string _new_photo_id;
        /// <summary>
        /// Kept as a string, not a number, so any text or null is accepted.
        /// </summary>
        public string new_photo_id
        {
            get { return _new_photo_id; }
            set { _new_photo_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private byte[] _old_photo;
        /// <summary>
        /// Stored by reference with no copy, so later edits to the passed array show through this
        /// property. Null is allowed.
        /// </summary>
        public byte[] old_photo
        {
            get { return _old_photo; }
            set { _old_photo = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private byte[] _new_photo;
        /// <summary>
        /// Independent of new_photo_id. The class does not check that the bytes and the id belong
        /// together.
        /// </summary>
        public byte[] new_photo
        {
            get { return _new_photo; }
            set { _new_photo = value; }
        }
    }
}
