/*
 * One SMS row from the sms URI. BuildSMS uses _id and thread_id (both cast to int), type, date,
 * read, status, address and body; the other columns are deserialized but unused. Type 2 with
 * status 0 sets HasSent, and type 1 with status -1 sets HasRead.
 */
namespace Core.Android.Message.Model
{
    public class SMSModel
    {
        public long date { get; set; }
        public long favorite_date { get; set; }
        public int block_type { get; set; }
        public int url_risky_type { get; set; }
        public int reply_path_present { get; set; }
        public string source { get; set; }
        public int type { get; set; }
        /// <summary>
        /// Copied into MName, with null becoming "".
        /// </summary>
        public string body { get; set; }
        public int seen { get; set; }
        public long bind_id { get; set; }
        public long thread_id { get; set; }
        public int protocol { get; set; }
        public int b2c_ttl { get; set; }
        public int advanced_seen { get; set; }
        public int locked { get; set; }
        public long out_time { get; set; }
        public string address { get; set; }
        public long date_sent { get; set; }
        public int read { get; set; }
        public int timed { get; set; }
        public int fake_cell_type { get; set; }
        public int mx_status { get; set; }
        public int sync_state { get; set; }
        public int deleted { get; set; }
        public int sim_id { get; set; }
        public long marker { get; set; }
        public string service_center { get; set; }
        public int error_code { get; set; }
        public long _id { get; set; }
        public string account { get; set; }
        public int status { get; set; }
    }
}
