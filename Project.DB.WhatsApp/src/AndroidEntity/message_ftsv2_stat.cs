/*
 * Couples a long id with a byte array, each behind a get/set property with no logic.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Id
    /// </summary>
    public class message_ftsv2_stat
    {
        public message_ftsv2_stat()
        {
        }

        private long _id;
        /// <summary>
        /// Id
        /// </summary>
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Inside the setter, value is the incoming argument and _value is the field, so the
        /// property named value does not call itself.
        /// </summary>
        private byte[] _value;
        /// <summary>
        /// Value
        /// </summary>
        public byte[] value
        {
            get { return _value; }
            set { _value = value; }
        }

    }
}
