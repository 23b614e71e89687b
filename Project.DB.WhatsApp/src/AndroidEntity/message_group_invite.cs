/*
 * Holds one invite record: three required long row ids, two strings and three nullable longs. Each
 * property stores into and returns its own field untouched, so the values are only as valid as
 * whatever filled them.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_group_invite
    {
        public message_group_invite()
        {
        }

        /// <summary>
        /// The three row ids are non-nullable longs, so any of them left unset reads 0.
        /// </summary>
        private long _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        private long _group_jid_row_id;
        /// <summary>
        /// Group_Jid_Row_Id
        /// </summary>
        public long group_jid_row_id
        {
            get { return _group_jid_row_id; }
            set { _group_jid_row_id = value; }
        }

        private long _admin_jid_row_id;
        /// <summary>
        /// Admin_Jid_Row_Id
        /// </summary>
        public long admin_jid_row_id
        {
            get { return _admin_jid_row_id; }
            set { _admin_jid_row_id = value; }
        }

        /// <summary>
        /// group_name and invite_code may be null or empty; nothing trims or checks them.
        /// </summary>
        private string _group_name;
        /// <summary>
        /// Group_Name
        /// </summary>
        public string group_name
        {
            get { return _group_name; }
            set { _group_name = value; }
        }

        private string _invite_code;
        /// <summary>
        /// Invite_Code
        /// </summary>
        public string invite_code
        {
            get { return _invite_code; }
            set { _invite_code = value; }
        }

        /// <summary>
        /// expiration, invite_time and expired are nullable, so null marks an absent value. None of
        /// them is compared with the others or with the clock.
        /// </summary>
        private long? _expiration;
        /// <summary>
        /// Expiration
        /// </summary>
        public long? expiration
        {
            get { return _expiration; }
            set { _expiration = value; }
        }

        private long? _invite_time;
        /// <summary>
        /// Invite_Time
        /// </summary>
        public long? invite_time
        {
            get { return _invite_time; }
            set { _invite_time = value; }
        }

        /// <summary>
        /// Typed long? rather than bool, so any integer is kept as is and readers decide what a
        /// nonzero value means.
        /// </summary>
        private long? _expired;
        /// <summary>
        /// Expired
        /// </summary>
        public long? expired
        {
            get { return _expired; }
            set { _expired = value; }
        }

    }
}
