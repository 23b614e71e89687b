/*
 * Holds a required _id, an optional message_row_id and an optional count, each as a get/set
 * property over its own field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// _Id
    /// </summary>
    public class message_media_vcard_count
    {
        public message_media_vcard_count()
        {
        }

        private long __id;
        /// <summary>
        /// _Id
        /// </summary>
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        private long? _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long? message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Nullable, so a missing count reads null rather than 0; negative values are not rejected.
        /// </summary>
        private long? _count;
        /// <summary>
        /// Count
        /// </summary>
        public long? count
        {
            get { return _count; }
            set { _count = value; }
        }
    }
}
