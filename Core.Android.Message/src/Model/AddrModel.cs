/*
 * One address row of an MMS, copied into that message's Address entries.
 */
namespace Core.Android.Message.Model
{
    public class AddrModel
    {
        public int charset { get; set; }
        public string address { get; set; }
        public long _id { get; set; }
        public long msg_id { get; set; }
        public int type { get; set; }
    }
}
