/*
 * Pairs a long docid with a byte array; both properties read and write their backing fields
 * directly.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Docid
    /// </summary>
    public class message_ftsv2_docsize
    {
        public message_ftsv2_docsize()
        {
        }

        private long _docid;
        /// <summary>
        /// Docid
        /// </summary>
        public long docid
        {
            get { return _docid; }
            set { _docid = value; }
        }

        /// <summary>
        /// The setter keeps the caller's array reference, so later changes to that array show
        /// through size.
        /// </summary>
        private byte[] _size;
        /// <summary>
        /// Size
        /// </summary>
        public byte[] size
        {
            get { return _size; }
            set { _size = value; }
        }

    }
}
