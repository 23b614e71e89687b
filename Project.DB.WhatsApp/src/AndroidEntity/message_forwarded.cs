/*
 * Attaches a nullable forward_score to a message by message_row_id, storing both values as given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class message_forwarded
    {
        long _message_row_id ;
        long? _forward_score;

        public long message_row_id { get => _message_row_id ; set => _message_row_id  = value; }
        public long? forward_score { get => _forward_score; set => _forward_score = value; }
    }

}
