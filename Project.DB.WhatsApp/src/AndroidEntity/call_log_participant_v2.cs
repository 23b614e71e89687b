/*
 * Plain record for one call_log_participant_v2 row: an id plus nullable call_log_row_id,
 * jid_row_id and call_result, all stored exactly as given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class call_log_participant_v2
    {
        #region Model
        private long __id;

        /// <summary>
        /// Kept as a bare long?; any match against a plain long id, such as call_log._id, needs a
        /// null check or GetValueOrDefault first.
        /// </summary>
        private long? _call_log_row_id;

        private long? _jid_row_id;

        private long? _call_result;

        public long _id
        {
            set { __id = value; }
            get { return __id; }
        }
        public long? call_log_row_id
        {
            set { _call_log_row_id = value; }
            get { return _call_log_row_id; }
        }
        public long? jid_row_id
        {
            set { _jid_row_id = value; }
            get { return _jid_row_id; }
        }
        public long? call_result
        {
            set { _call_result = value; }
            get { return _call_result; }
        }
        #endregion Model
    }
}
