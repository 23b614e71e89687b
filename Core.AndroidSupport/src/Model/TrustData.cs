/*
 * Pairs a device name with a service id, both plain strings without checks.
 */
using Core.Json;

namespace Core.AndroidSupport.Model
{
    public class TrustData
    {
        public string deviceName
        {
            get;
            set;
        }
        public string serviceId
        {
            get;
            set;
        }
    }
}
