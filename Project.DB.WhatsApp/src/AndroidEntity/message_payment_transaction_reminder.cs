/*
 * Holds a required message_row_id, five strings and an optional expiration, each behind a get/set
 * property with no logic.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_payment_transaction_reminder
    {
        public message_payment_transaction_reminder()
        {
        }

        private long _message_row_id;
        /// <summary>
        /// Message_Row_Id
        /// </summary>
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Kept as given; nothing here builds or checks it.
        /// </summary>
        private string _web_stub;
        /// <summary>
        /// Web_Stub
        /// </summary>
        public string web_stub
        {
            get { return _web_stub; }
            set { _web_stub = value; }
        }

        /// <summary>
        /// A string, so "10.00" and "10" are different values and no arithmetic is done on it.
        /// </summary>
        private string _amount;
        /// <summary>
        /// Amount
        /// </summary>
        public string amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// Text rather than a date type; no format is parsed or checked.
        /// </summary>
        private string _transfer_date;
        /// <summary>
        /// Transfer_Date
        /// </summary>
        public string transfer_date
        {
            get { return _transfer_date; }
            set { _transfer_date = value; }
        }

        private string _payment_sender_name;
        /// <summary>
        /// Payment_Sender_Name
        /// </summary>
        public string payment_sender_name
        {
            get { return _payment_sender_name; }
            set { _payment_sender_name = value; }
        }

        /// <summary>
        /// A nullable long: null means none was set, and nothing compares it with the current time.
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

        /// <summary>
        /// A plain string; nothing links it to message_row_id.
        /// </summary>
        private string _remote_message_key;
        /// <summary>
        /// Remote_Message_Key
        /// </summary>
        public string remote_message_key
        {
            get { return _remote_message_key; }
            set { _remote_message_key = value; }
        }

    }
}
