/*
 * Pairs a message_row_id with a single nullable old_data string.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system_value_change
    /// </summary>
    public class message_system_value_change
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
        private string _old_data;
        /// <summary>
        /// Only the earlier value is held and the class has no member for a new value, so this
        /// class alone can't show what the value changed to.
        /// </summary>
        public string old_data
        {
            get { return _old_data; }
            set { _old_data = value; }
        }
    }
}
