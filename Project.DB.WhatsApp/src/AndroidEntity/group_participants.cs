/*
 * Holds one participant row keyed by the gjid and jid strings rather than by row ids, with
 * nullable admin, pending and sent_sender_key numbers stored as given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class group_participants
    {
        long __id;
        string _gjid;
        string _jid;
        long? _admin;
        long? _pending;
        long? _sent_sender_key;

        public long _id { get => __id; set => __id = value; }
        public string gjid { get => _gjid; set => _gjid = value; }
        public string jid { get => _jid; set => _jid = value; }
        /// <summary>
        /// A null here can stand for an absent value, while _id reads 0 until it is set.
        /// </summary>
        public long? admin { get => _admin; set => _admin = value; }
        public long? pending { get => _pending; set => _pending = value; }
        public long? sent_sender_key { get => _sent_sender_key; set => _sent_sender_key = value; }
    }

}
