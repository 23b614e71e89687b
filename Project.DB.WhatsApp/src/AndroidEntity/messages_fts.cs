/*
 * Wraps one object-typed content column, the same shape as labeled_messages_fts.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_fts
    {
        object _content;
        public object content { get => _content; set => _content = value; }
    }

}
