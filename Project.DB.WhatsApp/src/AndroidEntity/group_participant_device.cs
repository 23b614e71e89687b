/*
 * Holds one row that pairs a group participant row id with a device jid row id, plus an optional
 * sent_sender_key; each property gets and sets its own private field with no checks.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class group_participant_device
    {
        long __id;
        long _group_participant_row_id ;
        long _device_jid_row_id ;
        long? _sent_sender_key ;

        public long _id { get => __id; set => __id = value; }
        public long group_participant_row_id { get => _group_participant_row_id ; set => _group_participant_row_id  = value; }
        public long device_jid_row_id { get => _device_jid_row_id ; set => _device_jid_row_id  = value; }
        public long? sent_sender_key { get => _sent_sender_key ; set => _sent_sender_key  = value; }
    }

}
