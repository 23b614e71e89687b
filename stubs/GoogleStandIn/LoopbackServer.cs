// Part of the stand-ins (not of the product): the listener the server stand-ins share. Serves on 127.0.0.1 only,
// on the port given or a free one, hands each request to Answer (an exception is answered by Fail), and stops
// when disposed or after an idle quarter hour.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GoogleStandIn
{
    public abstract class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Timer _idleStop;

        /// <summary>http://127.0.0.1:port, without a closing slash.</summary>
        public string BaseAddress { get; }

        protected LoopbackServer(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseAddress = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseAddress + "/");
            _listener.Start();
            _idleStop = new Timer(_ => Dispose(), null, TimeSpan.FromMinutes(15), Timeout.InfiniteTimeSpan);
            _listener.BeginGetContext(OnContext, null);
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }
            _idleStop.Change(TimeSpan.FromMinutes(15), Timeout.InfiniteTimeSpan);
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Fail(context, e);
            }
        }

        protected abstract void Answer(HttpListenerContext context);

        protected abstract void Fail(HttpListenerContext context, Exception error);

        public void Dispose()
        {
            _idleStop.Dispose();
            if (_listener.IsListening)
            {
                _listener.Stop();
                _listener.Close();
            }
        }
    }
}
