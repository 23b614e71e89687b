using System.Collections.Generic;

namespace Core.Google.AndroidBackup.Models
{
    /// <summary>
    /// A phone whose backup the account holds; the backup files sit in the account's Drive app
    /// data as "DeviceID/device.json", "DeviceID/calls.json", "DeviceID/messages.json" and
    /// "DeviceID/wifi.json" (field names as the phone's content providers name them).
    /// </summary>
    public class DeviceModel
    {
        public string DeviceID { get; set; }
        public string Model { get; set; }
    }

    public class Call
    {
        public int id { get; set; }
        public string number { get; set; }
        public long date { get; set; }
        public long duration { get; set; }
        public int type { get; set; }
    }

    public class Message
    {
        public List<string> recipients { get; set; }
        public string body { get; set; }
        public long date { get; set; }
        public long date_sent { get; set; }
        public int type { get; set; }
        public int read { get; set; }
    }

    public class WifiConfig
    {
        public string SSID { get; set; }
        public string PreSharedKey { get; set; }
    }
}
