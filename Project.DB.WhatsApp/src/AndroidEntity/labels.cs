/*
 * Holds one label: its name plus nullable predefined_id and color_id numbers, where null means no
 * value was read or set, as distinct from 0.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class labels
    {
        long __id;
        string _label_name;
        long? _predefined_id;
        long? _color_id;

        public long _id { get => __id; set => __id = value; }
        public string label_name { get => _label_name; set => _label_name = value; }
        public long? predefined_id { get => _predefined_id; set => _predefined_id = value; }
        public long? color_id { get => _color_id; set => _color_id = value; }
    }

}
