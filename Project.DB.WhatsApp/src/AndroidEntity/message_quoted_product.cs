/*
 * Holds the values of one record as independent get/set properties backed by private fields, with
 * no logic, validation or links between them. message_row_id is the only value type that can't be
 * null, so it reads as 0 until assigned. Every other member is a nullable long or a string and
 * starts as null. Nothing here ties a row to a message object, so callers match message_row_id
 * themselves.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///message_quoted_product
    /// </summary>
    public class message_quoted_product
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _message_row_id;
        /// <summary>
        /// The setter stores any long without a check, including 0 or a negative number. A new
        /// instance reports 0 here, so a zero can't be told apart from a value that was never set.
        /// </summary>
        public long message_row_id
        {
            get { return _message_row_id; }
            set { _message_row_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _business_owner_jid;
        /// <summary>
        /// Nullable, so null means no value was supplied. Callers must check HasValue before using
        /// it as a number.
        /// </summary>
        public long? business_owner_jid
        {
            get { return _business_owner_jid; }
            set { _business_owner_jid = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _product_id;
        public string product_id
        {
            get { return _product_id; }
            set { _product_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _title;
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _description;
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _currency_code;
        public string currency_code
        {
            get { return _currency_code; }
            set { _currency_code = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _amount_1000;
        /// <summary>
        /// Kept as a raw nullable long and passed through unchanged. Nothing here converts it or
        /// pairs it with currency_code.
        /// </summary>
        public long? amount_1000
        {
            get { return _amount_1000; }
            set { _amount_1000 = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _retailer_id;
        public string retailer_id
        {
            get { return _retailer_id; }
            set { _retailer_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _url;
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private long? _product_image_count;
        /// <summary>
        /// A nullable count with no lower bound enforced. Null and 0 are distinct states that a
        /// reader must handle separately.
        /// </summary>
        public long? product_image_count
        {
            get { return _product_image_count; }
            set { _product_image_count = value; }
        }
    }
}
