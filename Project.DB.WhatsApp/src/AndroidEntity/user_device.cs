/*
 * Holds a required _id, two nullable row ids (user_jid_row_id and device_jid_row_id) and a
 * required key_index.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///user_device
    /// </summary>
    public class user_device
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
        private long? _user_jid_row_id;
        /// <summary>
        /// Null means no id was given. Only the number is stored.
        /// </summary>
        public long? user_jid_row_id
        {
            get { return _user_jid_row_id; }
            set { _user_jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _device_jid_row_id;
        /// <summary>
        /// Nothing checks that this differs from user_jid_row_id or that the pair is unique.
        /// </summary>
        public long? device_jid_row_id
        {
            get { return _device_jid_row_id; }
            set { _device_jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _key_index;
        /// <summary>
        /// A plain long, so an unset key_index reads as 0 and can't be told apart from an explicit
        /// 0. No range is enforced.
        /// </summary>
        public long key_index
        {
            get { return _key_index; }
            set { _key_index = value; }
        }
    }
}
