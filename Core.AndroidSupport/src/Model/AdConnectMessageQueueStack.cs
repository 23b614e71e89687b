/*
 * One connection status message: the device, its link type, a status code and an optional
 * parameter, such as an int error code for ConnError.
 */
using System;
using System.Net.Sockets;

namespace Core.AndroidSupport.Model
{
    public class AdConnectMessageQueueStack
    {
        public ARDeviceInfo DeviceInfo { get; set; }

        public WebSocket4Net.WebSocket WebSocket { get; set; }

        public DeviceConnectEnum ConnectEnumType { get; set; }

        public AdWifiConnStatusCode StatusCode { get; set; }

        public Object Parameter { get; set; }
    }
}
