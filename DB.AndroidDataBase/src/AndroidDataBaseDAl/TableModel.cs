namespace DB.AndroidDataBase.AndroidDataBaseDAl
{
    public class TableModel
    {
        private int _cid;
        public int Cid
        {
            get { return _cid; }
            set { _cid = value; }
        }
        private string _name = "";
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _type = "";
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
