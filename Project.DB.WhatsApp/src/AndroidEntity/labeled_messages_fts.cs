/*
 * Wraps a single content column typed as object, so it can hold a value of any type.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class labeled_messages_fts
    {
        object _content;
        public object content { get => _content; set => _content = value; }
    }
}
