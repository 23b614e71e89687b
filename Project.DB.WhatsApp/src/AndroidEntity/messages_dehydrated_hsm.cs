/*
 * Holds one row tied to a message by message_row_id, with the message_elementname,
 * message_namespace and message_lg strings kept as given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_dehydrated_hsm
    {
        long __id;
        /// <summary>
        /// message_row_id is long? here, unlike in message_ephemeral, so this link can be null.
        /// </summary>
        long? _message_row_id;
        string _message_elementname;
        string _message_namespace;
        string _message_lg;

        public long _id { get => __id; set => __id = value; }
        public long? message_row_id { get => _message_row_id; set => _message_row_id = value; }
        public string message_elementname { get => _message_elementname; set => _message_elementname = value; }
        public string message_namespace { get => _message_namespace; set => _message_namespace = value; }
        public string message_lg { get => _message_lg; set => _message_lg = value; }
    }

}
