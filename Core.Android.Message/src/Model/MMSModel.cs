/*
 * One MMS row from the mms URI, plus the address rows that GetMMS attaches in AddrModels. BuildMMS
 * copies its size, ids, date, read flag, box, status and header fields onto a message. sub is
 * re-decoded on assignment: its characters are taken as ISO-8859-1 bytes and read back as UTF-8,
 * so "Ã©" becomes "é".
 */
using System.Collections.Generic;
using System.Text;

namespace Core.Android.Message.Model
{
    public class MMSModel
    {
        public long date { get; set; }
        public string snippet { get; set; }
        public string block_type { get; set; }
        public string ct_t { get; set; }
        public string source { get; set; }
        /// <summary>
        /// Feeds MKindType and, together with mx_status, the HasSent and HasRead checks.
        /// </summary>
        public int msg_box { get; set; }
        public long thread_id { get; set; }
        public int sub_cs { get; set; }
        public string preview_type { get; set; }
        public int locked { get; set; }
        public string m_id { get; set; }
        public long out_time { get; set; }
        public long date_sent { get; set; }
        public int read { get; set; }
        public int timed { get; set; }
        public string sync_state { get; set; }
        public long sim_id { get; set; }
        public string d_rpt { get; set; }
        public string marker { get; set; }
        public string file_id { get; set; }
        public long _id { get; set; }
        public string preview_data_ts { get; set; }
        public string m_type { get; set; }
        public long favorite_date { get; set; }
        public int pri { get; set; }
        private string _sub;
        public string sub
        {
            get { return _sub; }
            set
            {
                // Assigning null is ignored and keeps the earlier value; characters above U+00FF
                // cannot be encoded in ISO-8859-1 and come back as "?".
                if (value != null)
                {
                    _sub = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(value));
                }
            }
        }
        public long date_ms_part { get; set; }
        public string seen { get; set; }
        public long bind_id { get; set; }
        public string advanced_seen { get; set; }
        public string text_only { get; set; }
        public int need_download { get; set; }
        public long m_size { get; set; }
        public int mx_status { get; set; }
        public string tr_id { get; set; }
        public string mx_type { get; set; }
        public int deleted { get; set; }
        public int v { get; set; }
        public string account { get; set; }
        public string m_cls { get; set; }
        public byte[] preview_data { get; set; }
        /// <summary>
        /// Not a provider column; GetMMS fills it.
        /// </summary>
        public List<AddrModel> AddrModels { get; set; }
    }
}
