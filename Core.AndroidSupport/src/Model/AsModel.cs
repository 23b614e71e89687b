/*
 * Data contracts for SMS JSON messages: one lists SMS, MMS and thread ids to delete, the other
 * carries a single boolean result from an insert.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;
using Core.AndroidSupport.Utility;

namespace Core.AndroidSupport.Model
{
    [DataContract]
    public class HttpDeleteSMSTrack
    {
        [DataMember(Name = "sms_ids")]
        public List<string> sms_ids { get; set; }
        [DataMember(Name = "mms_ids")]
        public List<string> mms_ids { get; set; }
        [DataMember(Name = "threads_ids")]
        public List<string> threads_ids { get; set; }
    }

    [DataContract]
    public class HttpInsertSMSResultTrack
    {
        [DataMember(Name = "result")]
        public bool result { get; set; }
    }
}
