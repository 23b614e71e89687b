/*
 * Plain record for one conversion_tuples row, identified by jid_row_id rather than an _id field;
 * every property stores and returns its field unchanged.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class conversion_tuples
    {
        #region Model
        /// <summary>
        /// The only non-nullable field, so an instance built without it reports 0.
        /// </summary>
        private long _jid_row_id;

        private string _data;

        private string _source;

        private long? _biz_count;

        /// <summary>
        /// May be null as well as true or false, so a test such as == true treats null the same as
        /// false.
        /// </summary>
        private bool? _has_user_sent_last_message;

        private long? _last_interaction;

        public long jid_row_id
        {
            set { _jid_row_id = value; }
            get { return _jid_row_id; }
        }
        public string data
        {
            set { _data = value; }
            get { return _data; }
        }
        public string source
        {
            set { _source = value; }
            get { return _source; }
        }
        public long? biz_count
        {
            set { _biz_count = value; }
            get { return _biz_count; }
        }
        public bool? has_user_sent_last_message
        {
            set { _has_user_sent_last_message = value; }
            get { return _has_user_sent_last_message; }
        }
        public long? last_interaction
        {
            set { _last_interaction = value; }
            get { return _last_interaction; }
        }
        #endregion Model
    }
}
