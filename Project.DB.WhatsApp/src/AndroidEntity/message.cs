/*
 * Holds one message row that refers to its chat and sender through the numeric chat_row_id and
 * sender_jid_row_id, rather than the key_remote_jid string used by the messages class. Only _id,
 * chat_row_id, from_me and sort_id are non-nullable; every other number is long?, so a missing
 * value stays null instead of 0.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class message
    {
        long __id;
        long _chat_row_id;
        /// <summary>
        /// from_me is a long here, while messages keeps key_from_me as a bool, so copying between
        /// the two classes needs an explicit conversion.
        /// </summary>
        long _from_me;
        string _key_id;
        long? _sender_jid_row_id;
        long? _status;
        long? _broadcast;
        long? _recipient_count;
        string _participant_hash;
        long? _origination_flags;
        long? _origin;
        /// <summary>
        /// All three timestamps are raw long values with no unit handling here, unlike
        /// group_participants_history, which uses DateTime.
        /// </summary>
        long? _timestamp;
        long? _received_timestamp;
        long? _receipt_server_timestamp;
        long? _message_type;
        string _text_data;
        long? _starred;
        long? _lookup_tables;
        /// <summary>
        /// sort_id reads 0 when unset, so several unassigned objects would all report the same sort
        /// value.
        /// </summary>
        long _sort_id;

        public long _id { get => __id; set => __id = value; }
        public long chat_row_id { get => _chat_row_id; set => _chat_row_id = value; }
        public long from_me { get => _from_me; set => _from_me = value; }
        public string key_id { get => _key_id; set => _key_id = value; }
        public long? sender_jid_row_id { get => _sender_jid_row_id; set => _sender_jid_row_id = value; }
        public long? status { get => _status; set => _status = value; }
        public long? broadcast { get => _broadcast; set => _broadcast = value; }
        public long? recipient_count { get => _recipient_count; set => _recipient_count = value; }
        public string participant_hash { get => _participant_hash; set => _participant_hash = value; }
        public long? origination_flags { get => _origination_flags; set => _origination_flags = value; }
        public long? origin { get => _origin; set => _origin = value; }
        public long? timestamp { get => _timestamp; set => _timestamp = value; }
        public long? received_timestamp { get => _received_timestamp; set => _received_timestamp = value; }
        public long? receipt_server_timestamp { get => _receipt_server_timestamp; set => _receipt_server_timestamp = value; }
        public long? message_type { get => _message_type; set => _message_type = value; }
        public string text_data { get => _text_data; set => _text_data = value; }
        public long? starred { get => _starred; set => _starred = value; }
        public long? lookup_tables { get => _lookup_tables; set => _lookup_tables = value; }
        public long sort_id { get => _sort_id; set => _sort_id = value; }
    }

}
