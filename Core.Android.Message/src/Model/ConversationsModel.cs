/*
 * One conversation row, from the mms-sms conversations URI or, when that returns nothing, from the
 * threads fallback. BuildMessageChat reads only _id, date, snippet, type, message_count and
 * recipient_ids; the other columns are deserialized but unused. A property missing from the JSON
 * keeps its default, so a missing type reads as 0 and the chat is handled as having a single
 * recipient.
 */
namespace Core.Android.Message.Model
{
    public class ConversationsModel
    {
        public long date { get; set; }
        public string snippet { get; set; }
        public int sp_type { get; set; }
        public int has_draft { get; set; }
        public int read { get; set; }
        public int has_attachment { get; set; }
        public int sync_state { get; set; }
        /// <summary>
        /// -1 skips recipient resolution, 1 is handled as a group, and any other value is handled
        /// as a single recipient.
        /// </summary>
        public int type { get; set; }
        public int error { get; set; }
        public int message_count { get; set; }
        public int snippet_cs { get; set; }
        public long stick_time { get; set; }
        public int unread_count { get; set; }
        public int archived { get; set; }
        public int last_sim_id { get; set; }
        public int marker { get; set; }
        /// <summary>
        /// Canonical address ids separated by single spaces, e.g. "3 7", each parsed with
        /// long.Parse; when the value is absent it stays null, and reading its Length throws in the
        /// recipient builders.
        /// </summary>
        public string recipient_ids { get; set; }
        public int rms_type { get; set; }
        /// <summary>
        /// Cast to int for CId and matched against the thread_id of SMS and MMS rows.
        /// </summary>
        public long _id { get; set; }
        public string has_attachment_privacy { get; set; }
        public string visible_count_privacy { get; set; }
        public string unread_count_privacy { get; set; }
        public string is_secret { get; set; }
        public string privacy_mode { get; set; }
        public string snippet_privacy { get; set; }
        public string has_metioned_people { get; set; }
        public string priority_privacy { get; set; }
        public string number_type { get; set; }
        public string sub_id_privacy { get; set; }
        public string message_count_secret_privacy { get; set; }
        public string network_type_privacy { get; set; }
        public string date_privacy { get; set; }
        public string error_privacy { get; set; }
        public string snippet_secret_privacy { get; set; }
        public string sub_id { get; set; }
        public string is_secret_privacy { get; set; }
        public string read_privacy { get; set; }
        public string visible_count { get; set; }
        public string priority { get; set; }
        public string message_count_privacy { get; set; }
        public string message_count_secret { get; set; }
        public string network_type { get; set; }
        public string snippet_secret { get; set; }
        public string snippet_cs_privacy { get; set; }
    }
}
