/*
 * Stores a thumbnail byte array with a DateTime? timestamp and three key members, key_remote_jid,
 * key_from_me and key_id, all nullable. No member is a required id, so every member of a new
 * instance is null.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_thumbnails
    /// </summary>
    public class message_thumbnails
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private byte[] _thumbnail;
        public byte[] thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private DateTime? _timestamp;
        /// <summary>
        /// Typed as DateTime? rather than the long? used by most timestamps in these records, so
        /// values are held already as dates.
        /// </summary>
        public DateTime? timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _key_remote_jid;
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
        private long? _key_from_me;
        /// <summary>
        /// A long? rather than bool, so null, 0 and other numbers are all stored as given.
        /// </summary>
        public long? key_from_me
        {
            get { return _key_from_me; }
            set { _key_from_me = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _key_id;
        /// <summary>
        /// The three key members are set independently. Nothing checks that they are filled
        /// together.
        /// </summary>
        public string key_id
        {
            get { return _key_id; }
            set { _key_id = value; }
        }
    }
}
