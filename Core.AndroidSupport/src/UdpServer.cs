using Core.AndroidSupport.Model;
using Core.Json;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Core.AndroidSupport
{
    /// <summary>
    /// Listens on the radar port (UDP 6931, the "Find_Android" firewall rule) for phones announcing
    /// themselves as ConnectData JSON.
    /// </summary>
    public class UdpServer
    {
        public const int Port = 6931;
        private readonly Action<ConnectData> _handle;
        private UdpClient _client;

        public UdpServer(Action<ConnectData> handle)
        {
            _handle = handle;
        }

        public void Received()
        {
            try
            {
                _client = new UdpClient(new IPEndPoint(IPAddress.Any, Port)) { EnableBroadcast = true };
                new Thread(() =>
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    while (true)
                    {
                        try
                        {
                            byte[] data = _client.Receive(ref remote);
                            ConnectData connectData = JsonConvert.DeserializeObject<ConnectData>(Encoding.UTF8.GetString(data));
                            if (connectData?.deviceId == null)
                                continue;
                            if (string.IsNullOrEmpty(connectData.ip))
                                connectData.ip = remote.Address.ToString();
                            _handle?.Invoke(connectData);
                        }
                        catch (SocketException) { return; }
                        catch (ObjectDisposedException) { return; }
                        catch (Exception) { }
                    }
                }) { IsBackground = true, Name = "RadarUdpServer" }.Start();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("UdpServer: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Broadcasts this computer's id on the radar port once a second so phones on the LAN can find it.
    /// </summary>
    public class UdpBroadcast
    {
        private Timer _timer;

        public void Start()
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new TrustData() { serviceId = FindDeviceManager.GetComputerIDNew(true), deviceName = Environment.UserName }));
            _timer = new Timer(_ =>
            {
                try
                {
                    using (UdpClient client = new UdpClient() { EnableBroadcast = true })
                        client.Send(data, data.Length, new IPEndPoint(IPAddress.Broadcast, UdpServer.Port));
                }
                catch (Exception) { }
            }, null, 0, 1000);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}
