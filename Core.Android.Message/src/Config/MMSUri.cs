/*
 * Extra query strings: an address URI format for one MMS and the projection for the thread
 * fallback.
 */
namespace Core.Android.Message.Config
{
    public class MMSUri
    {
        public static readonly string addr = DatabaseUri.mms + "{0}/addr";
        /// <summary>
        /// Sent as the projections value, with a trailing comma added by GetDataFromAndroid.
        /// </summary>
        public static readonly string threads = "* from threads order by date desc --";
    }
}
