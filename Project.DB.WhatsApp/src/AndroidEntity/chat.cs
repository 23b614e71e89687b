/*
 * Plain record for one chat row, one property per column. Every accessor only stores and returns
 * its backing field, so no range, ordering or null rule is enforced here. The many
 * *_message_row_id values are bare numbers, and turning them into related rows is up to the
 * caller. Apart from _id, only unseen_important_message_count is non-nullable.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class chat
    {
        #region Model
        /// <summary>
        /// The doubled underscore keeps the field name distinct from the _id property, which
        /// already starts with one.
        /// </summary>
        private long __id;

        private long? _jid_row_id;

        /// <summary>
        /// hidden is a long? even though archived, a similar-looking value, is a bool?; copying
        /// between the two needs an explicit conversion.
        /// </summary>
        private long? _hidden;

        private string _subject;

        private long? _created_timestamp;

        /// <summary>
        /// The display, last, last_read, last_read_receipt_sent and last_important row ids are
        /// independent long? fields; nothing here keeps them in any order, so a reader must not
        /// assume, for example, last_read &lt;= last.
        /// </summary>
        private long? _display_message_row_id;

        private long? _last_message_row_id;

        private long? _last_read_message_row_id;

        private long? _last_read_receipt_sent_message_row_id;

        private long? _last_important_message_row_id;

        private bool? _archived;

        private long? _sort_timestamp;

        private long? _mod_tag;

        /// <summary>
        /// gen is the only floating-point field, so comparing it for equality is subject to the
        /// usual double rounding.
        /// </summary>
        private double? _gen;

        private long? _spam_detection;

        /// <summary>
        /// This and the other timestamp fields are raw long? values; no unit or epoch is applied in
        /// this class.
        /// </summary>
        private long? _unseen_earliest_message_received_time;

        /// <summary>
        /// The unseen counts are separate long? values with no derived total; in C# lifted
        /// arithmetic 3 + null gives null, not 3, so sum them with GetValueOrDefault.
        /// </summary>
        private long? _unseen_message_count;

        private long? _unseen_missed_calls_count;

        private long? _unseen_row_count;

        private long? _plaintext_disabled;

        private long? _vcard_ui_dismissed;

        private long? _change_number_notified_message_row_id;

        private long? _show_group_description;

        /// <summary>
        /// ephemeral_expiration, last_read_ephemeral_message_row_id and ephemeral_setting_timestamp
        /// sit side by side but are set independently; assigning one leaves the others untouched.
        /// </summary>
        private long? _ephemeral_expiration;

        private long? _last_read_ephemeral_message_row_id;

        private long? _ephemeral_setting_timestamp;

        /// <summary>
        /// Unlike the other counts this is a plain long, so an unassigned instance reports 0 and an
        /// absent value cannot be told apart from a real zero.
        /// </summary>
        private long _unseen_important_message_count;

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
        public long? hidden
        {
            set { _hidden = value; }
            get { return _hidden; }
        }
        public string subject
        {
            set { _subject = value; }
            get { return _subject; }
        }
        public long? created_timestamp
        {
            set { _created_timestamp = value; }
            get { return _created_timestamp; }
        }
        public long? display_message_row_id
        {
            set { _display_message_row_id = value; }
            get { return _display_message_row_id; }
        }
        public long? last_message_row_id
        {
            set { _last_message_row_id = value; }
            get { return _last_message_row_id; }
        }
        public long? last_read_message_row_id
        {
            set { _last_read_message_row_id = value; }
            get { return _last_read_message_row_id; }
        }
        public long? last_read_receipt_sent_message_row_id
        {
            set { _last_read_receipt_sent_message_row_id = value; }
            get { return _last_read_receipt_sent_message_row_id; }
        }
        public long? last_important_message_row_id
        {
            set { _last_important_message_row_id = value; }
            get { return _last_important_message_row_id; }
        }
        public bool? archived
        {
            set { _archived = value; }
            get { return _archived; }
        }
        public long? sort_timestamp
        {
            set { _sort_timestamp = value; }
            get { return _sort_timestamp; }
        }
        public long? mod_tag
        {
            set { _mod_tag = value; }
            get { return _mod_tag; }
        }
        public double? gen
        {
            set { _gen = value; }
            get { return _gen; }
        }
        public long? spam_detection
        {
            set { _spam_detection = value; }
            get { return _spam_detection; }
        }
        public long? unseen_earliest_message_received_time
        {
            set { _unseen_earliest_message_received_time = value; }
            get { return _unseen_earliest_message_received_time; }
        }
        public long? unseen_message_count
        {
            set { _unseen_message_count = value; }
            get { return _unseen_message_count; }
        }
        public long? unseen_missed_calls_count
        {
            set { _unseen_missed_calls_count = value; }
            get { return _unseen_missed_calls_count; }
        }
        public long? unseen_row_count
        {
            set { _unseen_row_count = value; }
            get { return _unseen_row_count; }
        }
        public long? plaintext_disabled
        {
            set { _plaintext_disabled = value; }
            get { return _plaintext_disabled; }
        }
        public long? vcard_ui_dismissed
        {
            set { _vcard_ui_dismissed = value; }
            get { return _vcard_ui_dismissed; }
        }
        public long? change_number_notified_message_row_id
        {
            set { _change_number_notified_message_row_id = value; }
            get { return _change_number_notified_message_row_id; }
        }
        public long? show_group_description
        {
            set { _show_group_description = value; }
            get { return _show_group_description; }
        }
        public long? ephemeral_expiration
        {
            set { _ephemeral_expiration = value; }
            get { return _ephemeral_expiration; }
        }
        public long? last_read_ephemeral_message_row_id
        {
            set { _last_read_ephemeral_message_row_id = value; }
            get { return _last_read_ephemeral_message_row_id; }
        }
        public long? ephemeral_setting_timestamp
        {
            set { _ephemeral_setting_timestamp = value; }
            get { return _ephemeral_setting_timestamp; }
        }
        public long unseen_important_message_count
        {
            set { _unseen_important_message_count = value; }
            get { return _unseen_important_message_count; }
        }
        #endregion Model
    }
}
