/*
 * Has the same ten members as message_quoted_product, with the same types, but is a separate type.
 * Nothing converts between the two, so code written for one does not accept the other. Every
 * member is a plain property with no checks, and only message_row_id can't be null.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///quoted_message_product
    /// </summary>
    public class quoted_message_product
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long _message_row_id;
        /// <summary>
        /// A plain long, so a new instance reports 0 until set. Any value is accepted, negative
        /// numbers included.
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
        /// A long? that holds only a number, not the record it names. Null means none was given.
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
        /// <summary>
        /// Any string is accepted with no format check, and this class does not tie it to
        /// amount_1000.
        /// </summary>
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
        /// A nullable long passed through unchanged, with no arithmetic done on it.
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
        /// <summary>
        /// Stored as a string, not a Uri, so malformed text is accepted.
        /// </summary>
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
        /// No lower bound is checked, and null and 0 remain distinct states.
        /// </summary>
        public long? product_image_count
        {
            get { return _product_image_count; }
            set { _product_image_count = value; }
        }
    }
}
