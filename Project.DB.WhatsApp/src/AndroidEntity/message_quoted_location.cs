/*
 * Holds a required message_row_id, nullable coordinates, three strings and a thumbnail byte array.
 * Unlike message_location it has no chat_row_id or live_location fields. Each property is a direct
 * field pass-through.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_quoted_location
    {
        public message_quoted_location()
        {
        }

        private long _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Nullable double: null means no value, while 0.0 is a real coordinate.
        /// </summary>
        private double? _latitude;
        /// <summary>
        /// Latitude
        /// </summary>
        public double? latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        private double? _longitude;
        /// <summary>
        /// Longitude
        /// </summary>
        public double? longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        /// <summary>
        /// place_name, place_address and url are stored as given; nothing checks the url format.
        /// </summary>
        private string _place_name;
        /// <summary>
        /// Place_Name
        /// </summary>
        public string place_name
        {
            get { return _place_name; }
            set { _place_name = value; }
        }

        private string _place_address;
        /// <summary>
        /// Place_Address
        /// </summary>
        public string place_address
        {
            get { return _place_address; }
            set { _place_address = value; }
        }

        private string _url;
        /// <summary>
        /// Url
        /// </summary>
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// The array reference is kept, not copied, so changing the caller's array changes what
        /// thumbnail returns.
        /// </summary>
        private byte[] _thumbnail;
        /// <summary>
        /// Thumbnail
        /// </summary>
        public byte[] thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; }
        }

    }
}
