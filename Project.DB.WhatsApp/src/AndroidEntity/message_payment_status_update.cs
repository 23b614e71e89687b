/*
 * Holds a required message_row_id and five strings; each property stores and returns its own field
 * without parsing.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_payment_status_update
    {
        public message_payment_status_update()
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
        /// transaction_info, transaction_data and amount_data are free text; nothing here parses
        /// them or checks their structure.
        /// </summary>
        private string _transaction_info;
        /// <summary>
        /// Transaction_Info
        /// </summary>
        public string transaction_info
        {
            get { return _transaction_info; }
            set { _transaction_info = value; }
        }

        private string _transaction_data;
        /// <summary>
        /// Transaction_Data
        /// </summary>
        public string transaction_data
        {
            get { return _transaction_data; }
            set { _transaction_data = value; }
        }

        /// <summary>
        /// The timestamps are typed string, not long, so they order as text: "9" sorts after "10"
        /// in a string comparison, and a numeric comparison needs a parse first.
        /// </summary>
        private string _init_timestamp;
        /// <summary>
        /// Init_Timestamp
        /// </summary>
        public string init_timestamp
        {
            get { return _init_timestamp; }
            set { _init_timestamp = value; }
        }

        /// <summary>
        /// Independent of init_timestamp; nothing checks that the update value comes after the init
        /// value.
        /// </summary>
        private string _update_timestamp;
        /// <summary>
        /// Update_Timestamp
        /// </summary>
        public string update_timestamp
        {
            get { return _update_timestamp; }
            set { _update_timestamp = value; }
        }

        private string _amount_data;
        /// <summary>
        /// Amount_Data
        /// </summary>
        public string amount_data
        {
            get { return _amount_data; }
            set { _amount_data = value; }
        }

    }
}
