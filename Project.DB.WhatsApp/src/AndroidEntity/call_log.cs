/*
 * Plain record for one call_log row, one property per column. Every accessor only stores and
 * returns its private backing field, with no checks or conversion. Nullable types let an absent
 * value stay null, while the last four fields are a plain long or a string and cannot signal
 * absence the same way.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class call_log
    {
        #region Model
        private long __id;

        /// <summary>
        /// jid_row_id is kept as a bare row number; no object is resolved from it, so any join to
        /// another row is left to the caller.
        /// </summary>
        private long? _jid_row_id;

        /// <summary>
        /// from_me and video_call are bool?, so an integer value must be converted before it can be
        /// assigned here; null stays distinct from false.
        /// </summary>
        private bool? _from_me;

        private string _call_id;

        private long? _transaction_id;

        /// <summary>
        /// timestamp and duration are raw long? values with no unit or epoch conversion applied.
        /// </summary>
        private long? _timestamp;

        private bool? _video_call;

        private long? _duration;

        private long? _call_result;

        private long? _bytes_transferred;

        /// <summary>
        /// group_jid_row_id, is_joinable_group_call and call_creator_device_jid_row_id are
        /// non-nullable long, so an instance never assigned them reads 0, which looks the same as a
        /// stored 0.
        /// </summary>
        private long _group_jid_row_id;

        private long _is_joinable_group_call;

        private long _call_creator_device_jid_row_id;

        private string _call_random_id;

        public long _id
        {
            set { __id = value; }
            get { return __id; }
        }
        public long? jid_row_id
        {
            set { _jid_row_id = value; }
            get { return _jid_row_id; }
        }
        public bool? from_me
        {
            set { _from_me = value; }
            get { return _from_me; }
        }
        public string call_id
        {
            set { _call_id = value; }
            get { return _call_id; }
        }
        public long? transaction_id
        {
            set { _transaction_id = value; }
            get { return _transaction_id; }
        }
        public long? timestamp
        {
            set { _timestamp = value; }
            get { return _timestamp; }
        }
        public bool? video_call
        {
            set { _video_call = value; }
            get { return _video_call; }
        }
        public long? duration
        {
            set { _duration = value; }
            get { return _duration; }
        }
        public long? call_result
        {
            set { _call_result = value; }
            get { return _call_result; }
        }
        public long? bytes_transferred
        {
            set { _bytes_transferred = value; }
            get { return _bytes_transferred; }
        }
        public long group_jid_row_id
        {
            set { _group_jid_row_id = value; }
            get { return _group_jid_row_id; }
        }
        public long is_joinable_group_call
        {
            set { _is_joinable_group_call = value; }
            get { return _is_joinable_group_call; }
        }
        public long call_creator_device_jid_row_id
        {
            set { _call_creator_device_jid_row_id = value; }
            get { return _call_creator_device_jid_row_id; }
        }
        public string call_random_id
        {
            set { _call_random_id = value; }
            get { return _call_random_id; }
        }
        #endregion Model

    }
}
