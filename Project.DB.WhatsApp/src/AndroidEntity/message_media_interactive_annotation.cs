/*
 * Holds one annotation record: a required _id, an optional message_row_id, a location made of two
 * nullable doubles and a name, and an optional sort_order. Each property is a direct pass-through
 * to its field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// _Id
    /// </summary>
    public class message_media_interactive_annotation
    {
        public message_media_interactive_annotation()
        {
        }

        /// <summary>
        /// Two underscores, because the property name _id already begins with one.
        /// </summary>
        private long __id;
        /// <summary>
        /// _Id
        /// </summary>
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        private long? _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long? message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Latitude and longitude are separate nullable fields, so one can be set while the other
        /// stays null.
        /// </summary>
        private double? _location_latitude;
        /// <summary>
        /// Location_Latitude
        /// </summary>
        public double? location_latitude
        {
            get { return _location_latitude; }
            set { _location_latitude = value; }
        }

        private double? _location_longitude;
        /// <summary>
        /// Location_Longitude
        /// </summary>
        public double? location_longitude
        {
            get { return _location_longitude; }
            set { _location_longitude = value; }
        }

        private string _location_name;
        /// <summary>
        /// Location_Name
        /// </summary>
        public string location_name
        {
            get { return _location_name; }
            set { _location_name = value; }
        }

        /// <summary>
        /// Only stored; nothing here sorts by it or checks that it is unique.
        /// </summary>
        private long? _sort_order;
        /// <summary>
        /// Sort_Order
        /// </summary>
        public long? sort_order
        {
            get { return _sort_order; }
            set { _sort_order = value; }
        }
    }
}
