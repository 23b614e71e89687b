/*
 * Holds a message_row_id with two nullable strings, content_text_data and footer_text_data, and
 * has no logic.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_template
    /// </summary>
    public class message_template
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _message_row_id;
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
        /// Empty and null are both accepted and stay distinct. The class does not turn one into the
        /// other.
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
        /// Set independently of content_text_data, so a footer can exist without content, or
        /// content without a footer.
        /// </summary>
        public string footer_text_data
        {
            get { return _footer_text_data; }
            set { _footer_text_data = value; }
        }
    }
}
