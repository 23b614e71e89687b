/*
 * Pairs a numeric docid with an object-typed c0content, the same layout as
 * labeled_messages_fts_content.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_fts_content
    {
        long _docid;
        object _c0content ;

        public long docid { get => _docid; set => _docid = value; }
        public object c0content { get => _c0content ; set => _c0content  = value; }
    }

}
