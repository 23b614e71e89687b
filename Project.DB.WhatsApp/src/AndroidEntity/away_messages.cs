/*
 * Plain record for one away_messages row: a long id and a jid string, each property only storing
 * and returning its field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class away_messages
    {
        #region Model
        private long __id;

        private string _jid;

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
        #endregion Model
    }
}
