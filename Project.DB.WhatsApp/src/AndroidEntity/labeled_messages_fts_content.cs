/*
 * Pairs a numeric docid with c0content, an object-typed value that can hold any column type.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class labeled_messages_fts_content
    {
        long _docid;
        object _c0content ;

        public long docid { get => _docid; set => _docid = value; }
        public object c0content { get => _c0content ; set => _c0content  = value; }
    }

}
