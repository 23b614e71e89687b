/*
 * Holds four string values for one record, each starting as an empty string. None carries a
 * PropertyMapping attribute, so Query would not fill them, and values come only from direct
 * assignment.
 */
namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class WhatsAppContalDAL
    {
        private string _jid = "";
        public string Jid
        {
            get { return _jid; }
            set { _jid = value; }
        }


        private string _status = "";
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _number = "";
        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }

        private string _displayName = "";
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
    }
}
