/*
 * Plain record for one frequent row, four non-nullable long values stored as given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class frequent
    {
        #region Model
        private long __id;

        /// <summary>
        /// Holds a numeric row id, whereas frequents keeps a jid string, so copying between the two
        /// classes needs a lookup.
        /// </summary>
        private long _jid_row_id;

        private long _type;

        private long _message_count;

        public long _id
        {
            set { __id = value; }
            get { return __id; }
        }
        public long jid_row_id
        {
            set { _jid_row_id = value; }
            get { return _jid_row_id; }
        }
        public long type
        {
            set { _type = value; }
            get { return _type; }
        }
        public long message_count
        {
            set { _message_count = value; }
            get { return _message_count; }
        }
        #endregion Model
    }
}
