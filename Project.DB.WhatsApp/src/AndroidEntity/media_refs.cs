/*
 * Holds a path string with a nullable ref_count; nothing here increments or decrements the count,
 * which is stored exactly as set.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class media_refs
    {
        long __id;
        string _path;
        long? _ref_count;

        public long _id { get => __id; set => __id = value; }
        public string path { get => _path; set => _path = value; }
        public long? ref_count { get => _ref_count; set => _ref_count = value; }
    }

}
