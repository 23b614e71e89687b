using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///quick_replies
    /// </summary>
    public class quick_replies
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long __id;
        /// <summary>
        /// quick_reply_id in the other quick_reply tables is a string, not this long.
        /// </summary>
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
        private string _title;
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _content;
        /// <summary>
        /// Nullable text.
        /// </summary>
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
