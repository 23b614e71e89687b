/*
 * Holds one payment record: a required message_row_id, optional sender and receiver row ids,
 * amount and resource text, and the remote_message trio of sender row id, from-me flag and key.
 * Properties are bare pass-throughs with no parsing or checks, so every value reads back exactly
 * as written.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_payment
    {
        public message_payment()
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
        /// Nullable, so a payment with no sender or receiver recorded reads null rather than 0.
        /// </summary>
        private long? _sender_jid_row_id;
        /// <summary>
        /// Sender_Jid_Row_Id
        /// </summary>
        public long? sender_jid_row_id
        {
            get { return _sender_jid_row_id; }
            set { _sender_jid_row_id = value; }
        }

        private long? _receiver_jid_row_id;
        /// <summary>
        /// Receiver_Jid_Row_Id
        /// </summary>
        public long? receiver_jid_row_id
        {
            get { return _receiver_jid_row_id; }
            set { _receiver_jid_row_id = value; }
        }

        /// <summary>
        /// Kept as one string and never parsed, so text like "12.50" stays text and any symbol
        /// inside it stays part of the value.
        /// </summary>
        private string _amount_with_symbol;
        /// <summary>
        /// Amount_With_Symbol
        /// </summary>
        public string amount_with_symbol
        {
            get { return _amount_with_symbol; }
            set { _amount_with_symbol = value; }
        }

        private string _remote_resource;
        /// <summary>
        /// Remote_Resource
        /// </summary>
        public string remote_resource
        {
            get { return _remote_resource; }
            set { _remote_resource = value; }
        }

        /// <summary>
        /// The three remote_message fields are independent; setting the key does not fill in the
        /// sender or the from_me value.
        /// </summary>
        private long? _remote_message_sender_jid_row_id;
        /// <summary>
        /// Remote_Message_Sender_Jid_Row_Id
        /// </summary>
        public long? remote_message_sender_jid_row_id
        {
            get { return _remote_message_sender_jid_row_id; }
            set { _remote_message_sender_jid_row_id = value; }
        }

        /// <summary>
        /// Typed long? rather than bool, so any integer, or null, is kept.
        /// </summary>
        private long? _remote_message_from_me;
        /// <summary>
        /// Remote_Message_From_Me
        /// </summary>
        public long? remote_message_from_me
        {
            get { return _remote_message_from_me; }
            set { _remote_message_from_me = value; }
        }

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
