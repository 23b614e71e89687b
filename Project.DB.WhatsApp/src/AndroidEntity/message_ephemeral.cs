/*
 * Holds a message_row_id with its duration and expire_timestamp, all non-nullable longs; nothing
 * here derives expire_timestamp from duration, so each is stored exactly as set.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class message_ephemeral
    {
        long _message_row_id ;
        long _duration;
        long _expire_timestamp;

        public long message_row_id { get => _message_row_id ; set => _message_row_id  = value; }
        public long duration { get => _duration; set => _duration = value; }
        public long expire_timestamp { get => _expire_timestamp; set => _expire_timestamp = value; }
    }

}
