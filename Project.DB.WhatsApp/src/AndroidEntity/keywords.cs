/*
 * Holds one keyword row: a numeric _id and the keyword string, stored as given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class keywords
    {
        long __id;
        string _keyword;

        public long _id { get => __id; set => __id = value; }
        public string keyword { get => _keyword; set => _keyword = value; }
    }
}
