/*
 * Holds four string values, each starting as an empty string rather than null. None carries a
 * PropertyMapping attribute, so values come only from direct assignment, never from Query.
 */
namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class LineContactModel
    {
        private string _name = "";
        public string Name {
            get { return _name; }
            set { _name = value; }
        }
        private string _serverName = "";
        public string ServerName {
            get { return _serverName; }
            set { _serverName = value; }
        }
        private string _addressbookName = "";
        public string AddressbookName {
            get { return _addressbookName; }
            set { _addressbookName = value; }
        }
        private string _picturePath = "";
        public string PicturePath {
            get { return _picturePath; }
            set { _picturePath = value; }
        }
    }
}
