/*
 * Holds a required _id and three optional longs; each property is a direct read or write of its
 * field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// _Id
    /// </summary>
    public class message_link
    {
        public message_link()
        {
        }

        /// <summary>
        /// The field carries two leading underscores because the property itself is already named
        /// _id.
        /// </summary>
        private long __id;
        /// <summary>
        /// _Id
        /// </summary>
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        /// <summary>
        /// chat_row_id, message_row_id and link_index are nullable, so a missing value reads null
        /// rather than 0. Nothing checks that link_index is non-negative.
        /// </summary>
        private long? _chat_row_id;
        /// <summary>
        /// Chat_Row_Id
        /// </summary>
        public long? chat_row_id
        {
            get { return _chat_row_id; }
            set { _chat_row_id = value; }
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

        private long? _link_index;
        /// <summary>
        /// Link_Index
        /// </summary>
        public long? link_index
        {
            get { return _link_index; }
            set { _link_index = value; }
        }

    }
}
