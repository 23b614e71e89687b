/*
 * Holds one membership record with two ints and two strings; WAChatDALModel keeps a list of these.
 * No property carries a PropertyMapping attribute, so Query would leave all of them at 0 or the
 * empty string, and values come only from direct assignment.
 */
namespace DB.AndroidDataBase.Model.InfomationModel
{
   public class GroupMemberModel
    {

        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _gjid = "";
        /// <summary>
        /// chat contact
        /// </summary>
        public string Gjid
        {
            get { return _gjid; }
            set { _gjid = value; }
        }

        private string _memberJid = "";
        /// <summary>
        /// group name
        /// </summary>
        public string MemberJid
        {
            get { return _memberJid; }
            set { _memberJid = value; }
        }

        private int _isAdmin = 0;
        public int IsAdmin
        {
            get { return _isAdmin; }
            set { _isAdmin = value; }
        }
    }
}
