/*
 * Holds one product record: a required message_row_id, an optional business_owner_jid, several
 * strings and two optional longs. Properties pass values straight to and from their fields, so no
 * currency, amount or url is validated.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Message_Row_Id
    /// </summary>
    public class message_product
    {
        public message_product()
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
        /// Typed long? rather than string, so only an integer or null fits.
        /// </summary>
        private long? _business_owner_jid;
        /// <summary>
        /// Business_Owner_Jid
        /// </summary>
        public long? business_owner_jid
        {
            get { return _business_owner_jid; }
            set { _business_owner_jid = value; }
        }

        private string _product_id;
        /// <summary>
        /// Product_Id
        /// </summary>
        public string product_id
        {
            get { return _product_id; }
            set { _product_id = value; }
        }

        private string _title;
        /// <summary>
        /// Title
        /// </summary>
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _description;
        /// <summary>
        /// Description
        /// </summary>
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// currency_code and amount_1000 are separate fields; nothing here formats or combines
        /// them.
        /// </summary>
        private string _currency_code;
        /// <summary>
        /// Currency_Code
        /// </summary>
        public string currency_code
        {
            get { return _currency_code; }
            set { _currency_code = value; }
        }

        /// <summary>
        /// Stored as the raw integer; no scaling or division happens here, so callers apply any
        /// conversion themselves.
        /// </summary>
        private long? _amount_1000;
        /// <summary>
        /// Amount_1000
        /// </summary>
        public long? amount_1000
        {
            get { return _amount_1000; }
            set { _amount_1000 = value; }
        }

        /// <summary>
        /// product_id and retailer_id are separate strings; neither is derived from the other.
        /// </summary>
        private string _retailer_id;
        /// <summary>
        /// Retailer_Id
        /// </summary>
        public string retailer_id
        {
            get { return _retailer_id; }
            set { _retailer_id = value; }
        }

        /// <summary>
        /// Kept as text; nothing checks that it is well formed.
        /// </summary>
        private string _url;
        /// <summary>
        /// Url
        /// </summary>
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Not tied to any list of images; any value, including 0 or a negative number, is kept.
        /// </summary>
        private long? _product_image_count;
        /// <summary>
        /// Product_Image_Count
        /// </summary>
        public long? product_image_count
        {
            get { return _product_image_count; }
            set { _product_image_count = value; }
        }

    }
}
