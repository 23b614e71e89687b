/*
 * Holds a required message_row_id, a subset of the media values found in message_media, and a
 * thumbnail array. Each property only stores and returns its field, and nothing is shared with or
 * copied from a message_media instance, so filling one from the other means assigning property by
 * property. Nullable value types keep null apart from 0; strings and arrays are null until set.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_quoted_media
    {
        public message_quoted_media()
        {
        }

        /// <summary>
        /// Non-nullable, so it reads 0 until assigned.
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

        /// <summary>
        /// Kept as a string with no format check.
        /// </summary>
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
        /// Typed long? rather than bool, so any integer or null is stored.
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

        /// <summary>
        /// Only text; the class never touches the file system.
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
        /// file_size and file_length are separate fields. One can be set while the other is null,
        /// or they can differ, for example 1024 and 2048.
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
        /// Same reference rule as thumbnail: the getter returns the array the setter received.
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
        /// width and height are independent nullable longs with no range check.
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
        /// direct_path, message_url and mime_type are plain strings kept as given.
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
        /// file_hash and enc_file_hash are kept separately; neither is computed from the file.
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
        /// No unit is applied to media_duration, and page_count accepts any value.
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

        /// <summary>
        /// Null until set; the stored array is shared with the caller, not copied.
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
