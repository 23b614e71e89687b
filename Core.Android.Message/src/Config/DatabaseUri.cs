/*
 * Android content provider URIs sent as the uri parameter of each query; mms is also the base of
 * MMSUri.addr.
 */
namespace Core.Android.Message.Config
{
    public class DatabaseUri
    {
        public static readonly string mms_part = "content://mms/part";
        public static readonly string sms = "content://sms/";
        public static readonly string mms = "content://mms/";
        public static readonly string mms_sms_canonical_addresses = "content://mms-sms/canonical-addresses";
        public static readonly string conversations = "content://mms-sms/conversations?simple=true";
        public static readonly string contacts_data_phones = "content://com.android.contacts/data/phones";
    }
}
