/*
 * Holds a message_row_id with two optional byte arrays and an optional timestamp, stored exactly
 * as given.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_streaming_sidecar
    /// </summary>
    public class message_streaming_sidecar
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
        private byte[] _sidecar;
        /// <summary>
        /// Both arrays in this class are stored by reference. Callers that share an array with this
        /// object also share any later edits to it.
        /// </summary>
        public byte[] sidecar
        {
            get { return _sidecar; }
            set { _sidecar = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private byte[] _chunk_lengths;
        /// <summary>
        /// No check ties this array's content or length to sidecar. Each one is set and read on its
        /// own.
        /// </summary>
        public byte[] chunk_lengths
        {
            get { return _chunk_lengths; }
            set { _chunk_lengths = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _timestamp;
        /// <summary>
        /// A raw long with no unit or epoch applied here. Any conversion to a date happens in the
        /// caller.
        /// </summary>
        public long? timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    }
}
