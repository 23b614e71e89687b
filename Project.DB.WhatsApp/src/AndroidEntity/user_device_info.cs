/*
 * Holds one device record for a user as three non-nullable 64-bit values, each kept in a private
 * backing field that its property reads and writes directly with no checks.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    public class user_device_info
    {
        /// <summary>
        /// The setter takes any long as given, so zero or negative values are stored unchanged.
        /// </summary>
        private long _user_jid_row_id;
        /// <summary>
        /// Default:
        /// Nullable:False
        /// </summary>           
        public long user_jid_row_id
        {
            get { return _user_jid_row_id; }
            set { _user_jid_row_id = value; }
        }

        private long _raw_id;
        /// <summary>
        /// Default:
        /// Nullable:False
        /// </summary>           
        public long raw_id
        {
            get { return _raw_id; }
            set { _raw_id = value; }
        }

        private long _timestamp;
        /// <summary>
        /// Default:
        /// Nullable:False
        /// </summary>           
        public long timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    }
}
