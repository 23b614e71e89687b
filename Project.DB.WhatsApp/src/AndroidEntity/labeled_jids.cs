/*
 * Gives the same link as labeled_jid, but keeps the jid as a string instead of a row id.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class labeled_jids
    {
        long __id;
        long _label_id;
        string _jid;

        public long _id { get => __id; set => __id = value; }
        public long label_id { get => _label_id; set => _label_id = value; }
        public string jid { get => _jid; set => _jid = value; }
    }
}
