/*
 * Holds one record of a required _id and nine nullable longs: a jid_row_id, five message table id
 * members, a timestamp and two counts. Each is an independent get/set property. Nothing keeps the
 * message table ids in order, keeps unseen_count within total_count, or updates one value when
 * another changes. status_list has the same members, except that it holds a key_remote_jid string
 * where this class has jid_row_id.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///status
    /// </summary>
    public class status
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long __id;
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _jid_row_id;
        /// <summary>
        /// Only the row id number is held. Null means no value.
        /// </summary>
        public long? jid_row_id
        {
            get { return _jid_row_id; }
            set { _jid_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _message_table_id;
        public long? message_table_id
        {
            get { return _message_table_id; }
            set { _message_table_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _last_read_message_table_id;
        /// <summary>
        /// Not checked against message_table_id. A caller comparing the two must handle null on
        /// either side.
        /// </summary>
        public long? last_read_message_table_id
        {
            get { return _last_read_message_table_id; }
            set { _last_read_message_table_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _last_read_receipt_sent_message_table_id;
        public long? last_read_receipt_sent_message_table_id
        {
            get { return _last_read_receipt_sent_message_table_id; }
            set { _last_read_receipt_sent_message_table_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _first_unread_message_table_id;
        /// <summary>
        /// Nothing requires this to be greater than last_read_message_table_id. Each id is stored
        /// as given.
        /// </summary>
        public long? first_unread_message_table_id
        {
            get { return _first_unread_message_table_id; }
            set { _first_unread_message_table_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _autodownload_limit_message_table_id;
        /// <summary>
        /// Set independently of the other four message table ids. Any long or null is accepted.
        /// </summary>
        public long? autodownload_limit_message_table_id
        {
            get { return _autodownload_limit_message_table_id; }
            set { _autodownload_limit_message_table_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _timestamp;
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
        private long? _unseen_count;
        /// <summary>
        /// There is no increment logic, because the setter just stores the value. Counting must be
        /// done by callers.
        /// </summary>
        public long? unseen_count
        {
            get { return _unseen_count; }
            set { _unseen_count = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _total_count;
        /// <summary>
        /// Not checked against unseen_count, so unseen_count can be set larger than this without an
        /// error.
        /// </summary>
        public long? total_count
        {
            get { return _total_count; }
            set { _total_count = value; }
        }
    }
}
