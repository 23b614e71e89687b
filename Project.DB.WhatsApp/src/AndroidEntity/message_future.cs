/*
 * Holds a required message_row_id, an optional version and a raw byte array, each kept in a
 * private field behind a property with no processing.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_future
    {
        public message_future()
        {
        }

        private long _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Nullable: null means no version was set, which is distinct from version 0.
        /// </summary>
        private long? _version;
        /// <summary>
        /// Version
        /// </summary>
        public long? version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Kept as given and by reference; nothing here parses the bytes or checks their length.
        /// </summary>
        private byte[] _data;
        /// <summary>
        /// Data
        /// </summary>
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }

    }
}
