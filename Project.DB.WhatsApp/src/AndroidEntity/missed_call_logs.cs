/*
 * Holds one record with a required _id, three nullable values (message_row_id, timestamp and
 * video_call) and a required group_jid_row_id.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///missed_call_logs
    /// </summary>
    public class missed_call_logs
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
        private long? _timestamp;
        /// <summary>
        /// A raw long with no unit applied. Converting it to a date is left to callers.
        /// </summary>
        public long? timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _video_call;
        /// <summary>
        /// Typed long? rather than bool, so null and numbers other than 0 and 1 are stored as
        /// given.
        /// </summary>
        public long? video_call
        {
            get { return _video_call; }
            set { _video_call = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _group_jid_row_id;
        /// <summary>
        /// Non-nullable, unlike the other links here, so an unset value reads as 0 and can't be
        /// told apart from an explicit 0.
        /// </summary>
        public long group_jid_row_id
        {
            get { return _group_jid_row_id; }
            set { _group_jid_row_id = value; }
        }
    }
}
