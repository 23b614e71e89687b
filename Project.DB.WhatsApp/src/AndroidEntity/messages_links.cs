/*
 * Holds one link entry with the chat given by key_remote_jid, a nullable message_row_id and a
 * nullable link_index.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_links
    {
        long __id;
        string _key_remote_jid;
        long? _message_row_id;
        /// <summary>
        /// link_index is nullable, so a missing index stays null rather than reading as index 0.
        /// </summary>
        long? _link_index;

        public long _id { get => __id; set => __id = value; }
        public string key_remote_jid { get => _key_remote_jid; set => _key_remote_jid = value; }
        public long? message_row_id { get => _message_row_id; set => _message_row_id = value; }
        public long? link_index { get => _link_index; set => _link_index = value; }
    }

}
