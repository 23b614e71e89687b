/*
 * Pairs a device serial number with its DeviceStatus.
 */
namespace Core.AndroidSupport.Model
{
    public class AdbConnectDeviceModel
    {
        public AdbConnectDeviceModel()
        {
        }

        public string SerialNumber { get; set; }

        public DeviceStatus Status { get; set; }
    }
}
