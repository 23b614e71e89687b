/*
 * Basic facts about a device, stored as ARDeviceInfo.DeviceBaseData. CreateARDeviceInfo fills
 * version, brand, app store, model, name and screen size from the device's HTTP reply.
 */
using System;
using System.Runtime.Serialization;

namespace Core.AndroidSupport.Model
{
    [DataContract]
    public class DeviceBaseInfo
    {
        [DataMember]
        public string androidVersion { get; set; }

        [DataMember]
        public string deviceBrand { get; set; }

        [DataMember]
        public string appStore { get; set; }

        [DataMember]
        public string deviceFirm { get; set; }

        [DataMember]
        public string deviceModel { get; set; }

        [DataMember]
        public string deviceName { get; set; }

        [DataMember]
        public string imei { get; set; }

        [DataMember]
        public bool isRoot { get; set; }

        /// <summary>
        /// CreateARDeviceInfo stores the device's serial number here.
        /// </summary>
        [DataMember]
        public string phoneNumber { get; set; }

        [DataMember]
        public string screenSize { get; set; }

        [DataMember]
        public String pathDir { get; set; }
    }
}
