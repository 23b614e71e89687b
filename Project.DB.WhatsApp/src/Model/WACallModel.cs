namespace Project.DB.WhatsApp.Model
{
    /// <summary>
    /// One iPhone call; JidContact, FullName and PhoneNumber come from the address book afterwards.
    /// </summary>
    public class WACallModel
    {
        public string JidString { get; set; }
        public string JidContact { get; set; }
        public string FullName { get; set; }
        public string PhoneNumber { get; set; }
        public string HeadPath { get; set; }
        public float Duration { get; set; }
        public double CallDate { get; set; }
        public bool IsMissed { get; set; }
        public bool IsIncoming { get; set; }
        public bool IsVideo { get; set; }
    }

    /// <summary>
    /// One Android call, dated in 1970-based time.
    /// </summary>
    public class WACall
    {
        public string call_id { get; set; }
        public string JidString { get; set; }
        public string PhoneNumber { get; set; }
        public string FullName { get; set; }
        public double CallDate { get; set; }
        public double Duration { get; set; }
        public long CallResult { get; set; }
        public bool IsMissed { get; set; }
        public bool IsIncoming { get; set; }
        public bool IsVideo { get; set; }
    }
}
