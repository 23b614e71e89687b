/*
 * Stores a message_row_id with two nullable counts, device_added_count and device_removed_count,
 * and does no arithmetic on them.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_system_device_change
    /// </summary>
    public class message_system_device_change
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
        private long? _device_added_count;
        /// <summary>
        /// No sign check is made, so a negative value is stored as given. Null means the count was
        /// not supplied.
        /// </summary>
        public long? device_added_count
        {
            get { return _device_added_count; }
            set { _device_added_count = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _device_removed_count;
        /// <summary>
        /// Set independently of device_added_count, and no total or net change is derived. A caller
        /// that wants added minus removed must handle either one being null.
        /// </summary>
        public long? device_removed_count
        {
            get { return _device_removed_count; }
            set { _device_removed_count = value; }
        }
    }
}
