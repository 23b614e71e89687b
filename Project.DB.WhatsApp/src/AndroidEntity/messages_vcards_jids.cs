/*
 * Holds one vcard_jid string with nullable message_row_id and vcard_row_id numbers, so either link
 * can be null while the string is set.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_vcards_jids
    {
        long __id;
        long? _message_row_id;
        string _vcard_jid;
        long? _vcard_row_id;

        public long _id { get => __id; set => __id = value; }
        public long? message_row_id { get => _message_row_id; set => _message_row_id = value; }
        public string vcard_jid { get => _vcard_jid; set => _vcard_jid = value; }
        public long? vcard_row_id { get => _vcard_row_id; set => _vcard_row_id = value; }
    }

}
