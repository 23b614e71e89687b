/*
 * Links a label to a message through label_id and message_row_id, both non-nullable longs that
 * read 0 if never assigned.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class labeled_messages
    {
        long __id;
        long _label_id;
        long _message_row_id;

        public long _id { get => __id; set => __id = value; }
        public long label_id { get => _label_id; set => _label_id = value; }
        public long message_row_id { get => _message_row_id; set => _message_row_id = value; }
    }

}
