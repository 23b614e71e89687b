using System;
using Core.AndroidSupport;
using WebSocket4Net;
using System.Diagnostics;
using Core.AndroidSupport.Utility;
using System.Threading;
using Core.AndroidSupport.Interface;
using Core.Json;
using System.Net.NetworkInformation;
using Core.AndroidSupport.Model;

namespace Core.AndroidSupport.AndroidWebSocket
{
    public class AdWebSocketManager : IWSOperate
    {
        private WebSocket WebSocket { get; set; }

        private ARDeviceInfo ARDeviceInfo { get; set; }
        private string SocketIp { get; set; }

        /// <summary>
        /// Set by the first KeepAlive after a connect, so that the log line and the counter reset
        /// run once per connection; cleared on every close.
        /// </summary>
        private bool IsKeepAlive { get; set; }

        /// <summary>
        /// Set when the device itself sends Disconnect, which tells the Closed handler not to
        /// reconnect; cleared again by the next first KeepAlive.
        /// </summary>
        private bool IsDisconnect { get; set; }

        /// <summary>
        /// Reconnect attempts since the last first KeepAlive; the Closed handler stops retrying
        /// once this reaches 4.
        /// </summary>
        private int TryConnectCount = 0;


        /// <summary>
        /// Called with the device, the status code, the connection kind and an extra value, which
        /// is 101 for the WiFi disconnect reports and null otherwise. Every call is null-checked,
        /// so this may be left unset.
        /// </summary>
        public Action<ARDeviceInfo, AdWifiConnStatusCode, DeviceConnectEnum, object> ConnectStateAction
        {
            get;
            set;
        }

        /// <summary>
        /// Each call builds a new socket and replaces the stored one, so a reconnect from the
        /// Closed handler swaps in a fresh client. The address is kept in SocketIp for those
        /// retries.
        /// </summary>
        public void AddWebSocket(string socketIp, ARDeviceInfo aRDeviceInfo)
        {
            SocketIp = string.Copy(socketIp);
            WebSocket wtest = new WebSocket("ws://" + socketIp);
            wtest.Opened += new EventHandler(Websocket_Opened);
            wtest.Error += new EventHandler<SuperSocket.ClientEngine.ErrorEventArgs>(Websocket_Error);
            wtest.Closed += new EventHandler(Websocket_Closed);
            wtest.MessageReceived += new EventHandler<MessageReceivedEventArgs>(Websocket_MessageReceived);
            wtest.Open();
            this.WebSocket = wtest;
            this.ARDeviceInfo = aRDeviceInfo;
        }
        private void Websocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            WebSocket sock = sender as WebSocket;
            int msgcode;
            // Any message that is not a plain integer is dropped without a reply.
            bool isInt = int.TryParse(e.Message, out msgcode);
            if (!isInt)
            {
                return;
            }
            // Enum.ToObject does not check that the value is defined, so an integer with no
            // matching member falls through the switch and has no effect.
            AdWifiConnStatusCode msg = (AdWifiConnStatusCode)System.Enum.ToObject(typeof(AdWifiConnStatusCode), msgcode);

            switch (msg)
            {
                case AdWifiConnStatusCode.WIFIHandshake:
                case AdWifiConnStatusCode.ADBHandshake:
                    Trace.TraceInformation("Android Connected:" + ARDeviceInfo.DeviceName);
                    sock.Send(1.ToString());
                    // 801 stays 801, and any other handshake code becomes 800. The connection kind
                    // reported is USB only when the result equals ADBHandshake, and WiFi
                    // otherwise.
                    AdWifiConnStatusCode type = (AdWifiConnStatusCode)((msgcode == 801) ? 801 : 800);
                    ConnectStateAction?.Invoke(ARDeviceInfo, type, (type == AdWifiConnStatusCode.ADBHandshake) ? DeviceConnectEnum.USB : DeviceConnectEnum.WiFi, null);
                    break;
                case AdWifiConnStatusCode.KeepAlive:
                    // A device whose connection is marked ERROR and not complete gets no
                    // keep-alive reply, so its heartbeat is not answered.
                    if (!ARDeviceInfo.ConnectComplete && ARDeviceInfo.ConnectType == DeviceConnectEnum.ERROR)
                    {
                        return;
                    }
                    if (!IsKeepAlive)
                    {
                        Trace.TraceInformation("Android KeepAlive:" + ARDeviceInfo.DeviceName);
                        IsKeepAlive = true;
                        TryConnectCount = 0;
                        IsDisconnect = false;
                    }
                    // Sleeps on the receive thread before answering, so replies go out about two
                    // seconds after each KeepAlive arrives.
                    Thread.Sleep(2000);
                    sock.Send(1.ToString());
                    break;
                case AdWifiConnStatusCode.Disconnect:
                    // Set before Close, so the Closed event that follows skips the reconnect
                    // attempts.
                    IsDisconnect = true;
                    Trace.TraceInformation("Android Disconnect:" + ARDeviceInfo.DeviceName);
                    if (ARDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
                    {
                        // WiFi devices get an extra Disconnect report carrying 101 before the USB
                        // report that every device gets.
                        ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.Disconnect, ARDeviceInfo.ConnectType, 101);
                    }
                    ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.Disconnect, DeviceConnectEnum.USB, null);
                    // Left as USB here; once the Closed handler runs, it reports again and sets
                    // ERROR.
                    ARDeviceInfo.ConnectType = DeviceConnectEnum.USB;
                    ARDeviceInfo.ConnectComplete = false;
                    sock.Close();

                    break;
                case AdWifiConnStatusCode.AppFG:
                    Trace.TraceInformation("Android AppFG:" + ARDeviceInfo.DeviceName);
                    // This and the three cases below forward the event only for WiFi connections;
                    // for other kinds the event is only logged.
                    if (ARDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
                    {
                        ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.AppFG, ARDeviceInfo.ConnectType, null);
                    }
                    break;
                case AdWifiConnStatusCode.AppBG:
                    Trace.TraceInformation("Android AppBG:" + ARDeviceInfo.DeviceName);
                    if (ARDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
                    {
                        ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.AppBG, ARDeviceInfo.ConnectType, null);
                    }
                    break;
                case AdWifiConnStatusCode.ScreenLighten:
                    Trace.TraceInformation("Android ScreenLighten:" + ARDeviceInfo.DeviceName);
                    if (ARDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
                    {
                        ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.ScreenLighten, ARDeviceInfo.ConnectType, null);
                    }
                    break;
                case AdWifiConnStatusCode.ScreenShut:
                    Trace.TraceInformation("Android ScreenShut:" + ARDeviceInfo.DeviceName);
                    if (ARDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
                    {
                        ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.ScreenShut, ARDeviceInfo.ConnectType, null);
                    }
                    break;
            }

        }

        private void Websocket_Closed(object sender, EventArgs e)
        {
            // A closed socket no longer counts as kept alive; the next KeepAlive message on a new
            // socket sets it again.
            IsKeepAlive = false;

            if (!IsDisconnect)
            {
                if (IsKeepAlive)
                {
                    return;
                }
                else if (TryConnectCount < 4)
                {

                    // At most four retries: the count goes from 0 up to 4, and at 4 this branch is
                    // skipped and the failure is reported. Only a first KeepAlive resets the
                    // count, so sockets that open but never send one use the retries up.
                    TryConnectCount++;
                    AddWebSocket(SocketIp, ARDeviceInfo);
                    // The closing thread waits two seconds after starting the new connection, then
                    // returns without reporting anything.
                    Thread.Sleep(2000);
                    return;



                }
            }
            // Reached after a device-sent Disconnect or once the retries run out. WiFi devices get
            // the extra report with 101 before the USB report.
            if (ARDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
            {
                ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.Disconnect, ARDeviceInfo.ConnectType, 101);
            }
            ConnectStateAction?.Invoke(ARDeviceInfo, AdWifiConnStatusCode.Disconnect, DeviceConnectEnum.USB, null);
            // ERROR makes IsConnected return false, and it is also the state that the KeepAlive
            // branch checks.
            ARDeviceInfo.ConnectType = DeviceConnectEnum.ERROR;
            ARDeviceInfo.ConnectComplete = false;




            Trace.TraceInformation("Android Close:" + ARDeviceInfo.DeviceName);
        }
        private void Websocket_Error(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
        {

        }

        private void Websocket_Opened(object sender, EventArgs e)
        {
            // Sends "801" when ConnectType's numeric value is 0 and "800" for any other value.
            this.WebSocket.Send(((int)ARDeviceInfo.ConnectType == 0) ? 801.ToString() : 800.ToString());
        }


        public void TryConnect(int waitTime = 5000)
        {
            // Sends the same "1" used to acknowledge handshakes and keep-alives.
            this.WebSocket.Send(1.ToString());

        }

        public bool IsConnected()
        {

            // Any state other than ERROR counts as connected, including the USB state set after a
            // Disconnect message.
            if (ARDeviceInfo.ConnectType == DeviceConnectEnum.ERROR)
            {
                return false;
            }
            else
            {
                return true;
            }
        }





        public void DisConnected()
        {
            // Only sends the code 300 as text; no local state changes here.
            this.WebSocket.Send(300.ToString());
        }
        public string GetWebSocketIPAddressPort()
        {
            // Returns the address stored on the device info, not SocketIp.
            return ARDeviceInfo.IPAddressPort;
        }

        int IWSOperate.IsSameNet(string ips)
        {

            bool isSame = false;
            string[] ary = ips.Split(':');
            if (ary.Length == 2)
            {
                Ping ping = new Ping();
                // Uses a 1200 ms timeout; only a Success status counts as the same network and
                // returns 1.
                if (ping.Send(ary[0], 1200).Status == IPStatus.Success)
                {
                    isSame = true;
                    Trace.TraceInformation("Ad 127.0.0.1 To " + ary[0] + " is Link Success");
                }
                else
                {

                    Trace.TraceError("Ad 127.0.0.1 To " + ary[0] + " is Link Failed");

                }
            }

            if (isSame)
            {
                return 1;
            }
            else
            {
                return 0;
            }





        }
    }
}
