/*
 * Holds the name and password of a Wi-Fi network, sent as the JSON body by HttpWifi.InsertWifi.
 */
using System;

namespace Core.AndroidSupport.Communicate.Wifi.entity
{
    public class WifiInfo
    {
        public String name { get; set; }
        public String password { get; set; }
    }
}
