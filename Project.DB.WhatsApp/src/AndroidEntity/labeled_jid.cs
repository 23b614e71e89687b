/*
 * Links a label to an entry through two numeric row ids, label_id and jid_row_id; neither is
 * nullable, so an unset one reads 0.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class labeled_jid
    {
        long __id;
        long _label_id;
        long _jid_row_id;

        public long _id { get => __id; set => __id = value; }
        public long label_id { get => _label_id; set => _label_id = value; }
        public long jid_row_id { get => _jid_row_id; set => _jid_row_id = value; }
    }

}
