namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_vcards
    {
        long __id;
        long? _message_row_id;
        string _sender_jid;
        string _chat_jid;
        string _vcard;

        public long _id { get => __id; set => __id = value; }
        public long? message_row_id { get => _message_row_id; set => _message_row_id = value; }
        /// <summary>
        /// Holds a vcard string with the sender_jid and chat_jid strings and a nullable
        /// message_row_id, all stored as given, with no parsing of the vcard text.
        /// </summary>
        public string sender_jid { get => _sender_jid; set => _sender_jid = value; }
        public string chat_jid { get => _chat_jid; set => _chat_jid = value; }
        public string vcard { get => _vcard; set => _vcard = value; }
    }

}
