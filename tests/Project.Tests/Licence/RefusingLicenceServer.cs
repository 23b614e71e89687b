using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Project.Tests.Licence
{
    /// <summary>
    /// Licence server stand-in on 127.0.0.1: every request is answered 403 with a JSON error, which the
    /// client treats as a refusal. It records the paths asked for and stops when disposed.
    /// </summary>
    internal sealed class RefusingLicenceServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly List<string> Paths = new List<string>();
        public readonly string Address;

        public RefusingLicenceServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                lock (Paths) Paths.Add(context.Request.Url.AbsolutePath);
                var body = Encoding.UTF8.GetBytes("{\"error\":\"order not found\"}");
                context.Response.StatusCode = 403;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
