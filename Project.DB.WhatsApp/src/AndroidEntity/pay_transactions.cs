/*
 * Holds one record of twenty-one independent get/set properties, all nullable: strings, long?
 * numbers, one object and one byte array. No member is a required id and nothing is validated or
 * derived. Every member of a new instance is null, so each reader must check a value before using
 * it. The key_remote_jid, key_from_me and key_id members are stored separately from id and
 * request_key_id, with no check that they agree.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///pay_transactions
    /// </summary>
    public class pay_transactions
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _key_remote_jid;
        public string key_remote_jid
        {
            get { return _key_remote_jid; }
            set { _key_remote_jid = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _key_from_me;
        /// <summary>
        /// A long? rather than bool, so null, 0 and other numbers are all stored as given.
        /// </summary>
        public long? key_from_me
        {
            get { return _key_from_me; }
            set { _key_from_me = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _key_id;
        public string key_id
        {
            get { return _key_id; }
            set { _key_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _id;
        /// <summary>
        /// Held as a string, unlike the long _id members of most other records in this set, so any
        /// text is accepted.
        /// </summary>
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _timestamp;
        /// <summary>
        /// A raw long with no unit applied. init_timestamp is a separate member, and nothing sets
        /// an order between the two.
        /// </summary>
        public long? timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _status;
        /// <summary>
        /// Any long or null is accepted. The class defines no status codes.
        /// </summary>
        public long? status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _error_code;
        /// <summary>
        /// Kept as a string, not a number, so codes are stored exactly as given.
        /// </summary>
        public string error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _sender;
        public string sender
        {
            get { return _sender; }
            set { _sender = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _receiver;
        public string receiver
        {
            get { return _receiver; }
            set { _receiver = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _type;
        /// <summary>
        /// Any long or null is accepted, and no values are defined in this class.
        /// </summary>
        public long? type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _currency;
        public string currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private object _amount_1000;
        /// <summary>
        /// Declared as object, unlike the long? amount_1000 in the product records of this set. It
        /// can hold a long, a string or anything else. Readers must test the runtime type before
        /// doing arithmetic, because unboxing a null or a different type to long throws.
        /// </summary>
        public object amount_1000
        {
            get { return _amount_1000; }
            set { _amount_1000 = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _credential_id;
        public string credential_id
        {
            get { return _credential_id; }
            set { _credential_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _methods;
        /// <summary>
        /// Stored as one string. The class doesn't split or parse it.
        /// </summary>
        public string methods
        {
            get { return _methods; }
            set { _methods = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _bank_transaction_id;
        public string bank_transaction_id
        {
            get { return _bank_transaction_id; }
            set { _bank_transaction_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _metadata;
        /// <summary>
        /// Free text stored verbatim. This class does not read any structure inside it.
        /// </summary>
        public string metadata
        {
            get { return _metadata; }
            set { _metadata = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _init_timestamp;
        /// <summary>
        /// Set independently of timestamp, with no check that it is earlier or later.
        /// </summary>
        public long? init_timestamp
        {
            get { return _init_timestamp; }
            set { _init_timestamp = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _request_key_id;
        public string request_key_id
        {
            get { return _request_key_id; }
            set { _request_key_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _country;
        /// <summary>
        /// Any string, including null or empty, is stored with no format check.
        /// </summary>
        public string country
        {
            get { return _country; }
            set { _country = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _version;
        /// <summary>
        /// Any long or null is accepted. The class does not compare it or branch on it.
        /// </summary>
        public long? version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private byte[] _future_data;
        /// <summary>
        /// A byte array kept by reference, so edits to the passed array show through. Null is
        /// allowed.
        /// </summary>
        public byte[] future_data
        {
            get { return _future_data; }
            set { _future_data = value; }
        }
    }
}
