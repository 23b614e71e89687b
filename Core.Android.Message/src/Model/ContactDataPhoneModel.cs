/*
 * One row of the Android contacts data/phones view, which Newtonsoft fills by matching property
 * names to the JSON column names. AndroidMessage reads only data1 and display_name; the other
 * columns are carried but unused. If an int or long column holds a JSON null, deserialization
 * throws, and GetDataFromAndroid then returns no contacts at all.
 */
namespace Core.Android.Message.Model
{
    public class ContactDataPhoneModel
    {
        public string account_type { get; set; }
        public int data_version { get; set; }
        public int name_verified { get; set; }
        public string display_name_alt { get; set; }
        public string sort_key_alt { get; set; }
        public long last_time_used { get; set; }
        public int starred { get; set; }
        public int has_phone_number { get; set; }
        public long raw_contact_id { get; set; }
        public string contact_account_type { get; set; }
        public int carrier_presence { get; set; }
        public long contact_last_updated_timestamp { get; set; }
        public int phonebook_bucket { get; set; }
        public long times_used { get; set; }
        /// <summary>
        /// Becomes CName when this row's data1 matches a recipient.
        /// </summary>
        public string display_name { get; set; }
        public string sort_key { get; set; }
        public int version { get; set; }
        public int in_default_directory { get; set; }
        public long times_contacted { get; set; }
        public long _id { get; set; }
        public string account_type_and_data_set { get; set; }
        public long name_raw_contact_id { get; set; }
        public int phonebook_bucket_alt { get; set; }
        public long last_time_contacted { get; set; }
        public int pinned { get; set; }
        public int is_primary { get; set; }
        public long contact_id { get; set; }
        public int in_visible_group { get; set; }
        public string phonebook_label { get; set; }
        public string account_name { get; set; }
        public int display_name_source { get; set; }
        public int dirty { get; set; }
        public string sourceid { get; set; }
        public int phonetic_name_style { get; set; }
        public int send_to_voicemail { get; set; }
        public string lookup { get; set; }
        public string phonebook_label_alt { get; set; }
        public int is_super_primary { get; set; }
        public string data4 { get; set; }
        public string data2 { get; set; }
        /// <summary>
        /// The phone number; Contains is called on it for every row scanned, so a null value throws
        /// during recipient lookup.
        /// </summary>
        public string data1 { get; set; }
        public int raw_contact_is_user_profile { get; set; }
        public string mimetype { get; set; }
        public string hash_id { get; set; }
    }
}
