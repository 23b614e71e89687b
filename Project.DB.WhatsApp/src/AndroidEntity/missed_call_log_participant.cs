/*
 * Stores a required _id, a nullable call_logs_row_id, a jid string and a nullable call_result,
 * with no logic.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///missed_call_log_participant
    /// </summary>
    public class missed_call_log_participant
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
        private long? _call_logs_row_id;
        /// <summary>
        /// Only the number is held. Nothing in the class resolves it to a call log record.
        /// </summary>
        public long? call_logs_row_id
        {
            get { return _call_logs_row_id; }
            set { _call_logs_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _jid;
        /// <summary>
        /// Here jid is kept as text, while the related records in this set store row ids as longs.
        /// </summary>
        public string jid
        {
            get { return _jid; }
            set { _jid = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _call_result;
        /// <summary>
        /// Any long or null is accepted. No outcome codes are defined in this class.
        /// </summary>
        public long? call_result
        {
            get { return _call_result; }
            set { _call_result = value; }
        }
    }
}
