/*
 * Stores a required _id, a quick_reply_id string, a DateTime? usage_date and a nullable
 * usage_count.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///quick_reply_usage
    /// </summary>
    public class quick_reply_usage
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
        /// Stored as a string, the same type as the other quick reply link members.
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
        private DateTime? _usage_date;
        /// <summary>
        /// Typed as DateTime? rather than a long timestamp, so values are held as dates. Null means
        /// none was given.
        /// </summary>
        public DateTime? usage_date
        {
            get { return _usage_date; }
            set { _usage_date = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _usage_count;
        /// <summary>
        /// The setter doesn't add to an existing count, so callers must read, add and write back.
        /// They must also treat null as no count.
        /// </summary>
        public long? usage_count
        {
            get { return _usage_count; }
            set { _usage_count = value; }
        }
    }
}
