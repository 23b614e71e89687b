/*
 * Ties a message_row_id, which is non-nullable and reads 0 if unset, to a message_template_id
 * string stored as given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_hydrated_four_row_template
    {
        long _message_row_id ;
        string _message_template_id;

        public long message_row_id { get => _message_row_id ; set => _message_row_id  = value; }
        public string message_template_id { get => _message_template_id; set => _message_template_id = value; }
    }

}
