/*
 * Parsed reply of a device's HTTP info request; CreateARDeviceInfo copies its fields into
 * DeviceBaseInfo and ARDeviceInfo and keeps storageDataList as the device's storage list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace Core.AndroidSupport.Model
{
    public class AdHttpRequestDeviceInfoTrack
    {
        public string androidVersion { get; set; }
        public string appStore { get; set; }
        public string deviceBrand { get; set; }
        public string deviceModel { get; set; }
        public string deviceName { get; set; }
        public string screenSize { get; set; }
        public List<StorageModel> storageDataList { get; set; }
        public string subPlatform { get; set; }
    }
}
