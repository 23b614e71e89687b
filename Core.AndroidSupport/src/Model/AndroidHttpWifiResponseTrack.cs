/*
 * Reply of the Wi-Fi poll in MonitorData, read through explicit JSON member names.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace Core.AndroidSupport.Model
{
    [DataContract]
    public class AndroidHttpWifiResponseTrack
    {
        [DataMember(Name = "deviceName")]
        public string deviceName { get; set; }

        /// <summary>
        /// Expected as host:port; MonitorData pings the host part only when the value splits into
        /// exactly two parts.
        /// </summary>
        [DataMember(Name = "ip")]
        public string ip { get; set; }

        [DataMember(Name = "serviceId")]
        public string serviceId { get; set; }

        [DataMember(Name = "platform")]
        public string platform { get; set; }

        [DataMember(Name = "socketIp")]
        public string socketIp { get; set; }

        /// <summary>
        /// This value, ip and socketIp must all be non-null for the reply to count as a device.
        /// </summary>
        [DataMember(Name = "token")]
        public string token { get; set; }

        [DataMember(Name = "version")]
        public string version { get; set; }
       
    }
}
