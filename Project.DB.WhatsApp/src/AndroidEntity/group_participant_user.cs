/*
 * Holds one row that links a group jid row id to a user jid row id, with nullable rank and pending
 * values; each property passes values straight to its private field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class group_participant_user
    {
        long __id;
        long _group_jid_row_id;
        long _user_jid_row_id;
        long? _rank;
        long? _pending;

        public long _id { get => __id; set => __id = value; }
        public long group_jid_row_id { get => _group_jid_row_id; set => _group_jid_row_id = value; }
        public long user_jid_row_id { get => _user_jid_row_id; set => _user_jid_row_id = value; }
        public long? rank { get => _rank; set => _rank = value; }
        public long? pending { get => _pending; set => _pending = value; }
    }

}
