/*
 * Plain record for one deleted_chat_job row: a chat row id and two parallel sets of values, one
 * for deleted messages and one for deleted categories. Properties only store and return fields;
 * nothing links the two sets or checks them against block_size.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class deleted_chat_job
    {
        #region Model
        private long __id;

        /// <summary>
        /// Non-nullable, so unlike the other ids it cannot be null and reads 0 if never set.
        /// </summary>
        private long _chat_row_id;

        private long? _block_size;

        /// <summary>
        /// The message set and the categories set each have a row id, a starred row id and a
        /// remove-files flag; keep the three fields of a set together when copying or mapping.
        /// </summary>
        private long? _deleted_message_row_id;

        private long? _deleted_starred_message_row_id;

        private bool? _deleted_messages_remove_files;

        private long? _deleted_categories_message_row_id;

        private long? _deleted_categories_starred_message_row_id;

        private bool? _deleted_categories_remove_files;

        /// <summary>
        /// A raw string; no parsing or splitting of its contents happens here.
        /// </summary>
        private string _deleted_message_categories;

        public long _id
        {
            set { __id = value; }
            get { return __id; }
        }
        public long chat_row_id
        {
            set { _chat_row_id = value; }
            get { return _chat_row_id; }
        }
        public long? block_size
        {
            set { _block_size = value; }
            get { return _block_size; }
        }
        public long? deleted_message_row_id
        {
            set { _deleted_message_row_id = value; }
            get { return _deleted_message_row_id; }
        }
        public long? deleted_starred_message_row_id
        {
            set { _deleted_starred_message_row_id = value; }
            get { return _deleted_starred_message_row_id; }
        }
        public bool? deleted_messages_remove_files
        {
            set { _deleted_messages_remove_files = value; }
            get { return _deleted_messages_remove_files; }
        }
        public long? deleted_categories_message_row_id
        {
            set { _deleted_categories_message_row_id = value; }
            get { return _deleted_categories_message_row_id; }
        }
        public long? deleted_categories_starred_message_row_id
        {
            set { _deleted_categories_starred_message_row_id = value; }
            get { return _deleted_categories_starred_message_row_id; }
        }
        public bool? deleted_categories_remove_files
        {
            set { _deleted_categories_remove_files = value; }
            get { return _deleted_categories_remove_files; }
        }
        public string deleted_message_categories
        {
            set { _deleted_message_categories = value; }
            get { return _deleted_message_categories; }
        }
        #endregion Model
    }
}
