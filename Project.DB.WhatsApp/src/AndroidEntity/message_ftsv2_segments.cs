/*
 * Carries a long blockid and its byte array block as two pass-through properties.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Blockid
    /// </summary>
    public class message_ftsv2_segments
    {
        public message_ftsv2_segments()
        {
        }

        private long _blockid;
        /// <summary>
        /// Blockid
        /// </summary>
        public long blockid
        {
            get { return _blockid; }
            set { _blockid = value; }
        }

        /// <summary>
        /// Null until set; the getter returns the very array given to the setter, so edits to it
        /// are shared.
        /// </summary>
        private byte[] _block;
        /// <summary>
        /// Block
        /// </summary>
        public byte[] block
        {
            get { return _block; }
            set { _block = value; }
        }

    }
}
