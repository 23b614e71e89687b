/*
 * Describes one scan result: the connection data, whether the device runs Android, whether it is
 * already connected, and a display name kept in a plain field.
 */
using Core.Json;

namespace Core.AndroidSupport.Model
{
    public class RadarScanModel
    {
        public ConnectData ConnectDevice
        {
            get;
            set;
        }

        public bool IsAndroidDevice
        {
            get;
            set;
        }

        public bool IsAlreadyConnected
        {
            get;
            set;
        }

        private string deviceName;
        public string DeviceName
        {
            get 
            {
                return deviceName; 
            }
            set { deviceName = value; }
        }
    }
}
