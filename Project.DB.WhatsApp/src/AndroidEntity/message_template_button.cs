/*
 * Stores one record with a required _id, an optional message_row_id, two nullable strings and
 * three nullable longs. Nothing in this class limits how many records share one message_row_id.
 * Each property is set and read on its own.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_template_button
    /// </summary>
    public class message_template_button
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
        private long? _message_row_id;
        /// <summary>
        /// Nullable, so a record may exist without a message link. Callers that group records by
        /// message must handle null.
        /// </summary>
        public long? message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _text_data;
        public string text_data
        {
            get { return _text_data; }
            set { _text_data = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _extra_data;
        /// <summary>
        /// The class doesn't parse this string, so its content is kept exactly as set.
        /// </summary>
        public string extra_data
        {
            get { return _extra_data; }
            set { _extra_data = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _button_type;
        /// <summary>
        /// Any long or null is accepted. The class attaches no meaning to particular numbers.
        /// </summary>
        public long? button_type
        {
            get { return _button_type; }
            set { _button_type = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _used;
        /// <summary>
        /// A long? rather than bool, so besides null it can hold any number, not just 0 and 1.
        /// </summary>
        public long? used
        {
            get { return _used; }
            set { _used = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _selected_index;
        /// <summary>
        /// No bound is checked, so a negative value or a very large one is stored as given.
        /// </summary>
        public long? selected_index
        {
            get { return _selected_index; }
            set { _selected_index = value; }
        }
    }
}
