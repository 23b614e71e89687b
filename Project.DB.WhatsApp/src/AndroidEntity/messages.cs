/*
 * Holds one message row that carries the key_remote_jid string, the key_from_me flag and key_id
 * beside the numeric _id, along with text in data, media fields, location, several timestamps and
 * receipt values. Most properties wrap private fields, but thumb_image and raw_data are
 * auto-properties with no named field. No property validates or converts its value. Related
 * classes in this namespace use different types for some of the same names, so copying between
 * them takes explicit conversions.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages
    {
        long __id;
        string _key_remote_jid;
        /// <summary>
        /// key_from_me is a bool here, while messages_quotes stores the same name as long? and
        /// message uses a long from_me, so moving values between these classes needs an explicit
        /// mapping.
        /// </summary>
        bool _key_from_me;
        string _key_id;
        long? _status;
        long? _needs_push;
        string _data;
        long? _timestamp;
        string _media_url;
        string _media_mime_type;
        /// <summary>
        /// _media_wa_type is a non-nullable long, while messages_quotes keeps media_wa_type as a
        /// string; an unset value here reads 0, not null.
        /// </summary>
        long _media_wa_type;
        long? _media_size;
        string _media_name;
        string _media_caption;
        string _media_hash;
        long? _media_duration;
        /// <summary>
        /// _origin is an int, narrower than the long? used by message and messages_quotes, so a
        /// value above int.MaxValue (2147483647) cannot be held here without a cast.
        /// </summary>
        int _origin;
        /// <summary>
        /// Latitude and longitude are nullable doubles, so a message with no location can keep both
        /// null instead of 0.0.
        /// </summary>
        double? _latitude;
        double? _longitude;
        string _remote_resource;
        /// <summary>
        /// The six nullable timestamps from received_timestamp to played_device_timestamp are
        /// independent of each other; nothing orders them or checks them against timestamp.
        /// </summary>
        long? _received_timestamp;
        long? _send_timestamp;
        long? _receipt_server_timestamp;
        long? _receipt_device_timestamp;
        long? _read_device_timestamp;
        long? _played_device_timestamp;
        long? _recipient_count;
        string _participant_hash;
        long? _starred;
        long? _quoted_row_id;
        /// <summary>
        /// _mentioned_jids is a single string, not a list, so any splitting into separate jids is
        /// left to the code that reads it.
        /// </summary>
        string _mentioned_jids;
        string _multicast_id;
        long? _edit_version;
        string _media_enc_hash;
        string _payment_transaction_id;
        long? _forwarded;
        long? _preview_type;
        long? _send_count;

        public long _id { get => __id; set => __id = value; }
        public string key_remote_jid { get => _key_remote_jid; set => _key_remote_jid = value; }
        public bool key_from_me { get => _key_from_me; set => _key_from_me = value; }
        public string key_id { get => _key_id; set => _key_id = value; }
        public long? status { get => _status; set => _status = value; }
        public long? needs_push { get => _needs_push; set => _needs_push = value; }
        public string data { get => _data; set => _data = value; }
        public long? timestamp { get => _timestamp; set => _timestamp = value; }
        public string media_url { get => _media_url; set => _media_url = value; }
        public string media_mime_type { get => _media_mime_type; set => _media_mime_type = value; }
        public long media_wa_type { get => _media_wa_type; set => _media_wa_type = value; }
        public long? media_size { get => _media_size; set => _media_size = value; }
        public string media_name { get => _media_name; set => _media_name = value; }
        public string media_caption { get => _media_caption; set => _media_caption = value; }
        public string media_hash { get => _media_hash; set => _media_hash = value; }
        public long? media_duration { get => _media_duration; set => _media_duration = value; }
        public int origin { get => _origin; set => _origin = value; }
        public double? latitude { get => _latitude; set => _latitude = value; }
        public double? longitude { get => _longitude; set => _longitude = value; }
        public string remote_resource { get => _remote_resource; set => _remote_resource = value; }
        public long? received_timestamp { get => _received_timestamp; set => _received_timestamp = value; }
        public long? send_timestamp { get => _send_timestamp; set => _send_timestamp = value; }
        public long? receipt_server_timestamp { get => _receipt_server_timestamp; set => _receipt_server_timestamp = value; }
        public long? receipt_device_timestamp { get => _receipt_device_timestamp; set => _receipt_device_timestamp = value; }
        public long? read_device_timestamp { get => _read_device_timestamp; set => _read_device_timestamp = value; }
        public long? played_device_timestamp { get => _played_device_timestamp; set => _played_device_timestamp = value; }
        public long? recipient_count { get => _recipient_count; set => _recipient_count = value; }
        public string participant_hash { get => _participant_hash; set => _participant_hash = value; }
        public long? starred { get => _starred; set => _starred = value; }
        public long? quoted_row_id { get => _quoted_row_id; set => _quoted_row_id = value; }
        public string mentioned_jids { get => _mentioned_jids; set => _mentioned_jids = value; }
        public string multicast_id { get => _multicast_id; set => _multicast_id = value; }
        public long? edit_version { get => _edit_version; set => _edit_version = value; }
        public string media_enc_hash { get => _media_enc_hash; set => _media_enc_hash = value; }
        public string payment_transaction_id { get => _payment_transaction_id; set => _payment_transaction_id = value; }
        public long? forwarded { get => _forwarded; set => _forwarded = value; }
        public long? preview_type { get => _preview_type; set => _preview_type = value; }
        /// <summary>
        /// thumb_image has no backing field, unlike messages_quotes, where the same name is a
        /// string over _thumb_image; an array set here is kept by reference.
        /// </summary>
        public byte[] thumb_image { get; set; }
        public long? send_count { get => _send_count; set => _send_count = value; }
        /// <summary>
        /// raw_data is also an auto-property, placed after the field-backed ones, and it reads null
        /// until assigned.
        /// </summary>
        public byte[] raw_data { get; set; }
    }

}
