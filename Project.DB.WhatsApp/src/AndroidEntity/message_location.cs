/*
 * Holds one location record: a required message_row_id, coordinates, place text and a set of
 * live_location values. Each property is a bare pass-through to its own field, and nothing
 * converts, rounds or range-checks, so values come back exactly as stored. Only message_row_id is
 * non-nullable and defaults to 0.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_location
    {
        public message_location()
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

        private long? _chat_row_id;
        /// <summary>
        /// Chat_Row_Id
        /// </summary>
        public long? chat_row_id
        {
            get { return _chat_row_id; }
            set { _chat_row_id = value; }
        }

        /// <summary>
        /// Nullable double: an unset coordinate reads null, while a point at exactly 0.0 reads 0.0,
        /// so the two cases stay distinct.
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

        /// <summary>
        /// No range is enforced, so a value such as 200.0 is kept and returned unchanged.
        /// </summary>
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
        /// place_name, place_address and url are plain strings; null and empty are both kept as
        /// given.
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
        /// Stored as a bare long; no unit is applied or converted here.
        /// </summary>
        private long? _live_location_share_duration;
        /// <summary>
        /// Live_Location_Share_Duration
        /// </summary>
        public long? live_location_share_duration
        {
            get { return _live_location_share_duration; }
            set { _live_location_share_duration = value; }
        }

        /// <summary>
        /// No ordering is enforced, so setting 5 after 7 simply replaces the field.
        /// </summary>
        private long? _live_location_sequence_number;
        /// <summary>
        /// Live_Location_Sequence_Number
        /// </summary>
        public long? live_location_sequence_number
        {
            get { return _live_location_sequence_number; }
            set { _live_location_sequence_number = value; }
        }

        /// <summary>
        /// The final latitude, longitude and timestamp are independent nullable fields. Setting one
        /// does not set or clear the others, so a partly filled set can exist.
        /// </summary>
        private double? _live_location_final_latitude;
        /// <summary>
        /// Live_Location_Final_Latitude
        /// </summary>
        public double? live_location_final_latitude
        {
            get { return _live_location_final_latitude; }
            set { _live_location_final_latitude = value; }
        }

        private double? _live_location_final_longitude;
        /// <summary>
        /// Live_Location_Final_Longitude
        /// </summary>
        public double? live_location_final_longitude
        {
            get { return _live_location_final_longitude; }
            set { _live_location_final_longitude = value; }
        }

        private long? _live_location_final_timestamp;
        /// <summary>
        /// Live_Location_Final_Timestamp
        /// </summary>
        public long? live_location_final_timestamp
        {
            get { return _live_location_final_timestamp; }
            set { _live_location_final_timestamp = value; }
        }

        /// <summary>
        /// Held as a raw long?; no status names are mapped onto its values here.
        /// </summary>
        private long? _map_download_status;
        /// <summary>
        /// Map_Download_Status
        /// </summary>
        public long? map_download_status
        {
            get { return _map_download_status; }
            set { _map_download_status = value; }
        }

    }
}
