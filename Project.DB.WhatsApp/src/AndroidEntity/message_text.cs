/*
 * Holds a message_row_id with three nullable strings and four nullable longs. Each is a plain
 * property with no validation and no derived values. Nothing links the strings to one another or
 * the numbers to the strings.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_text
    /// </summary>
    public class message_text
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
        private string _description;
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _page_title;
        public string page_title
        {
            get { return _page_title; }
            set { _page_title = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _url;
        /// <summary>
        /// Kept as a string, not a Uri, so malformed text is accepted and any parsing is left to
        /// the reader.
        /// </summary>
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _font_style;
        /// <summary>
        /// Nullable long. The class maps no number to a style, so interpreting it is up to callers.
        /// </summary>
        public long? font_style
        {
            get { return _font_style; }
            set { _font_style = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _text_color;
        /// <summary>
        /// Stored as a single long with no conversion. Null means no value was given.
        /// </summary>
        public long? text_color
        {
            get { return _text_color; }
            set { _text_color = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _background_color;
        /// <summary>
        /// Independent of text_color, so either one may be null while the other is set.
        /// </summary>
        public long? background_color
        {
            get { return _background_color; }
            set { _background_color = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _preview_type;
        /// <summary>
        /// Any long or null is accepted, and nothing here checks it against url or page_title.
        /// </summary>
        public long? preview_type
        {
            get { return _preview_type; }
            set { _preview_type = value; }
        }
    }
}
