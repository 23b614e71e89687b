/*
 * Attaches a setting_duration to a message_row_id; unlike in message_ephemeral, the duration here
 * can be null.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class message_ephemeral_setting
    {
        long _message_row_id ;
        long? _setting_duration;

        public long message_row_id { get => _message_row_id ; set => _message_row_id  = value; }
        public long? setting_duration { get => _setting_duration; set => _setting_duration = value; }
    }

}
