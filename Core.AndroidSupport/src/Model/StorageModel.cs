/*
 * Storage figures of one storage area as sent in the device info reply; CreateARDeviceInfo keeps
 * the parsed list unchanged as ARDeviceInfo.DeviceStorage.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace Core.AndroidSupport.Model
{
    [DataContract]
    public class StorageModel
    {
        [DataMember]
        public long available { get; set; }
        [DataMember]
        public long totalSize { get; set; }
        [DataMember]
        public String storageKind { get; set; }
        [DataMember]
        public string rootPath { get; set; }
        [DataMember]
        public string description { get; set; }
    }
}
