/*
 * Plain record for one group_notification_version row, identified by group_jid_row_id with no
 * separate _id field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class group_notification_version
    {
        #region Model
        private long _group_jid_row_id;

        /// <summary>
        /// All four values are non-nullable long; the version fields are stored as given, and
        /// nothing here compares or increments them, so any ordering check belongs to the caller.
        /// </summary>
        private long _subject_timestamp;

        private long _announcement_version;

        private long _participant_version;

        public long group_jid_row_id
        {
            set { _group_jid_row_id = value; }
            get { return _group_jid_row_id; }
        }
        public long subject_timestamp
        {
            set { _subject_timestamp = value; }
            get { return _subject_timestamp; }
        }
        public long announcement_version
        {
            set { _announcement_version = value; }
            get { return _announcement_version; }
        }
        public long participant_version
        {
            set { _participant_version = value; }
            get { return _participant_version; }
        }
        #endregion Model
    }
}
