/*
 * Canonical address row; conversation recipient_ids refer to its _id.
 */
namespace Core.Android.Message.Model
{
    public class CanonicalAddressesModel
    {
        public string address { get; set; }
        public long _id { get; set; }
        public string name { get; set; }
    }
}
