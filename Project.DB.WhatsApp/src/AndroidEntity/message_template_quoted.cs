/*
 * Has the same three members as message_template, a message_row_id and the two nullable text
 * strings, but is a separate type with no conversion between the two.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_template_quoted
    /// </summary>
    public class message_template_quoted
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _message_row_id;
        /// <summary>
        /// Defaults to 0 when never set, since it is a plain long.
        /// </summary>
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _content_text_data;
        /// <summary>
        /// Accepts any string, including null or empty, with no length limit.
        /// </summary>
        public string content_text_data
        {
            get { return _content_text_data; }
            set { _content_text_data = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _footer_text_data;
        /// <summary>
        /// Set and read independently of content_text_data.
        /// </summary>
        public string footer_text_data
        {
            get { return _footer_text_data; }
            set { _footer_text_data = value; }
        }
    }
}
