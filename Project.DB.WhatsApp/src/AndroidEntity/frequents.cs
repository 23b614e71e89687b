/*
 * Plain record for one frequents row: id, a jid string, type and message_count, stored without
 * checks.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class frequents
    {
        #region Model
        private long __id;

        private string _jid;

        /// <summary>
        /// type and message_count are non-nullable long, so an unset instance reads 0 for both.
        /// </summary>
        private long _type;

        private long _message_count;

        public long _id
        {
            set { __id = value; }
            get { return __id; }
        }
        public string jid
        {
            set { _jid = value; }
            get { return _jid; }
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
