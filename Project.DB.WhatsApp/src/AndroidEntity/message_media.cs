/*
 * Holds one media record: a required message_row_id, a bool flag and many optional values
 * describing the file, its keys, hashes, size and shape. Each property writes and reads only its
 * own private field, with no validation, conversion or link between fields. Value-type columns
 * that may be missing are nullable so that null differs from 0; strings and byte arrays are null
 * until set.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_media
    {
        public message_media()
        {
        }

        /// <summary>
        /// Non-nullable, so an instance that was never filled reports 0 here.
        /// </summary>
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
        /// A plain bool, unlike the long? flags below; it cannot be null and starts as false.
        /// </summary>
        private bool _autotransfer_retry_enabled;
        /// <summary>
        /// Autotransfer_Retry_Enabled
        /// </summary>
        public bool autotransfer_retry_enabled
        {
            get { return _autotransfer_retry_enabled; }
            set { _autotransfer_retry_enabled = value; }
        }

        /// <summary>
        /// multicast_id and media_job_uuid are strings kept verbatim; no format is checked.
        /// </summary>
        private string _multicast_id;
        /// <summary>
        /// Multicast_Id
        /// </summary>
        public string multicast_id
        {
            get { return _multicast_id; }
            set { _multicast_id = value; }
        }

        private string _media_job_uuid;
        /// <summary>
        /// Media_Job_Uuid
        /// </summary>
        public string media_job_uuid
        {
            get { return _media_job_uuid; }
            set { _media_job_uuid = value; }
        }

        /// <summary>
        /// transferred and transcoded are long? rather than bool, so any integer is kept and null
        /// means no value.
        /// </summary>
        private long? _transferred;
        /// <summary>
        /// Transferred
        /// </summary>
        public long? transferred
        {
            get { return _transferred; }
            set { _transferred = value; }
        }

        private long? _transcoded;
        /// <summary>
        /// Transcoded
        /// </summary>
        public long? transcoded
        {
            get { return _transcoded; }
            set { _transcoded = value; }
        }

        /// <summary>
        /// The path is kept as text only; nothing here opens it or checks that it exists.
        /// </summary>
        private string _file_path;
        /// <summary>
        /// File_Path
        /// </summary>
        public string file_path
        {
            get { return _file_path; }
            set { _file_path = value; }
        }

        /// <summary>
        /// file_size and file_length are separate fields. Setting one leaves the other untouched,
        /// so the two can disagree.
        /// </summary>
        private long? _file_size;
        /// <summary>
        /// File_Size
        /// </summary>
        public long? file_size
        {
            get { return _file_size; }
            set { _file_size = value; }
        }

        /// <summary>
        /// Stored as a raw long?; no meaning is mapped onto its values here.
        /// </summary>
        private long? _suspicious_content;
        /// <summary>
        /// Suspicious_Content
        /// </summary>
        public long? suspicious_content
        {
            get { return _suspicious_content; }
            set { _suspicious_content = value; }
        }

        /// <summary>
        /// No check ties trim_from to trim_to, so a from of 10 with a to of 4 is accepted as is.
        /// </summary>
        private long? _trim_from;
        /// <summary>
        /// Trim_From
        /// </summary>
        public long? trim_from
        {
            get { return _trim_from; }
            set { _trim_from = value; }
        }

        private long? _trim_to;
        /// <summary>
        /// Trim_To
        /// </summary>
        public long? trim_to
        {
            get { return _trim_to; }
            set { _trim_to = value; }
        }

        /// <summary>
        /// face_x and face_y are independent, so one can be null while the other holds a value.
        /// </summary>
        private long? _face_x;
        /// <summary>
        /// Face_X
        /// </summary>
        public long? face_x
        {
            get { return _face_x; }
            set { _face_x = value; }
        }

        private long? _face_y;
        /// <summary>
        /// Face_Y
        /// </summary>
        public long? face_y
        {
            get { return _face_y; }
            set { _face_y = value; }
        }

        /// <summary>
        /// The array is stored by reference, so the getter returns the same instance the setter
        /// received. A caller that clears that array clears it here too.
        /// </summary>
        private byte[] _media_key;
        /// <summary>
        /// Media_Key
        /// </summary>
        public byte[] media_key
        {
            get { return _media_key; }
            set { _media_key = value; }
        }

        /// <summary>
        /// Kept as a bare long; no unit or time zone is applied.
        /// </summary>
        private long? _media_key_timestamp;
        /// <summary>
        /// Media_Key_Timestamp
        /// </summary>
        public long? media_key_timestamp
        {
            get { return _media_key_timestamp; }
            set { _media_key_timestamp = value; }
        }

        /// <summary>
        /// width and height accept any long, including 0 or negative values.
        /// </summary>
        private long? _width;
        /// <summary>
        /// Width
        /// </summary>
        public long? width
        {
            get { return _width; }
            set { _width = value; }
        }

        private long? _height;
        /// <summary>
        /// Height
        /// </summary>
        public long? height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// has_streaming_sidecar and gif_attribution are long?, so readers get the raw integer, not
        /// a bool.
        /// </summary>
        private long? _has_streaming_sidecar;
        /// <summary>
        /// Has_Streaming_Sidecar
        /// </summary>
        public long? has_streaming_sidecar
        {
            get { return _has_streaming_sidecar; }
            set { _has_streaming_sidecar = value; }
        }

        private long? _gif_attribution;
        /// <summary>
        /// Gif_Attribution
        /// </summary>
        public long? gif_attribution
        {
            get { return _gif_attribution; }
            set { _gif_attribution = value; }
        }

        /// <summary>
        /// A nullable double held as given. It is not recomputed from width and height, so with
        /// width 100 and height 50 it may still hold any value.
        /// </summary>
        private double? _thumbnail_height_width_ratio;
        /// <summary>
        /// Thumbnail_Height_Width_Ratio
        /// </summary>
        public double? thumbnail_height_width_ratio
        {
            get { return _thumbnail_height_width_ratio; }
            set { _thumbnail_height_width_ratio = value; }
        }

        /// <summary>
        /// direct_path, message_url and mime_type are independent strings; none is derived from
        /// another.
        /// </summary>
        private string _direct_path;
        /// <summary>
        /// Direct_Path
        /// </summary>
        public string direct_path
        {
            get { return _direct_path; }
            set { _direct_path = value; }
        }

        /// <summary>
        /// The sidecar bytes and first_scan_length are stored separately; nothing ties the length
        /// to the array's actual Length.
        /// </summary>
        private byte[] _first_scan_sidecar;
        /// <summary>
        /// First_Scan_Sidecar
        /// </summary>
        public byte[] first_scan_sidecar
        {
            get { return _first_scan_sidecar; }
            set { _first_scan_sidecar = value; }
        }

        private long? _first_scan_length;
        /// <summary>
        /// First_Scan_Length
        /// </summary>
        public long? first_scan_length
        {
            get { return _first_scan_length; }
            set { _first_scan_length = value; }
        }

        private string _message_url;
        /// <summary>
        /// Message_Url
        /// </summary>
        public string message_url
        {
            get { return _message_url; }
            set { _message_url = value; }
        }

        private string _mime_type;
        /// <summary>
        /// Mime_Type
        /// </summary>
        public string mime_type
        {
            get { return _mime_type; }
            set { _mime_type = value; }
        }

        private long? _file_length;
        /// <summary>
        /// File_Length
        /// </summary>
        public long? file_length
        {
            get { return _file_length; }
            set { _file_length = value; }
        }

        /// <summary>
        /// media_name is kept as given, including null.
        /// </summary>
        private string _media_name;
        /// <summary>
        /// Media_Name
        /// </summary>
        public string media_name
        {
            get { return _media_name; }
            set { _media_name = value; }
        }

        /// <summary>
        /// file_hash, enc_file_hash, partial_media_hash and partial_media_enc_hash are plain
        /// strings; no encoding or length is checked.
        /// </summary>
        private string _file_hash;
        /// <summary>
        /// File_Hash
        /// </summary>
        public string file_hash
        {
            get { return _file_hash; }
            set { _file_hash = value; }
        }

        /// <summary>
        /// media_duration and page_count are raw long? values with no unit or range applied.
        /// </summary>
        private long? _media_duration;
        /// <summary>
        /// Media_Duration
        /// </summary>
        public long? media_duration
        {
            get { return _media_duration; }
            set { _media_duration = value; }
        }

        private long? _page_count;
        /// <summary>
        /// Page_Count
        /// </summary>
        public long? page_count
        {
            get { return _page_count; }
            set { _page_count = value; }
        }

        private string _enc_file_hash;
        /// <summary>
        /// Enc_File_Hash
        /// </summary>
        public string enc_file_hash
        {
            get { return _enc_file_hash; }
            set { _enc_file_hash = value; }
        }

        private string _partial_media_hash;
        /// <summary>
        /// Partial_Media_Hash
        /// </summary>
        public string partial_media_hash
        {
            get { return _partial_media_hash; }
            set { _partial_media_hash = value; }
        }

        private string _partial_media_enc_hash;
        /// <summary>
        /// Partial_Media_Enc_Hash
        /// </summary>
        public string partial_media_enc_hash
        {
            get { return _partial_media_enc_hash; }
            set { _partial_media_enc_hash = value; }
        }

        /// <summary>
        /// Typed long? rather than bool, so values other than 0 and 1 are kept.
        /// </summary>
        private long? _is_animated_sticker;
        /// <summary>
        /// Is_Animated_Sticker
        /// </summary>
        public long? is_animated_sticker
        {
            get { return _is_animated_sticker; }
            set { _is_animated_sticker = value; }
        }
    }
}
