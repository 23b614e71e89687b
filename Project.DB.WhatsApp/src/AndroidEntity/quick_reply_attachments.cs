/*
 * Stores a required _id with a quick_reply_id string, a uri string, a caption string and a
 * nullable media_type, all without checks.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///quick_reply_attachments
    /// </summary>
    public class quick_reply_attachments
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long __id;
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _quick_reply_id;
        /// <summary>
        /// Typed as string, while the quick_replies _id is a long, so matching the two needs a
        /// conversion by the caller.
        /// </summary>
        public string quick_reply_id
        {
            get { return _quick_reply_id; }
            set { _quick_reply_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _uri;
        /// <summary>
        /// Kept as plain text rather than a Uri, so malformed values are accepted.
        /// </summary>
        public string uri
        {
            get { return _uri; }
            set { _uri = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _caption;
        public string caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _media_type;
        /// <summary>
        /// Any long or null is accepted. Nothing here ties it to what uri points at.
        /// </summary>
        public long? media_type
        {
            get { return _media_type; }
            set { _media_type = value; }
        }
    }
}
