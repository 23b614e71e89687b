using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Project.Tests.CoreLibs
{
    /// <summary>
    /// A stand-in server on 127.0.0.1 (free port): answers each request with what the handler computes from it,
    /// keeps the requests it got, and stops when disposed.
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public readonly BlockingCollection<HttpListenerRequest> Requests = new BlockingCollection<HttpListenerRequest>();
        public string Url { get; }

        public LocalServer(Func<HttpListenerRequest, string, string> handler)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); } catch (Exception) { return; }
                    string body;
                    using (var reader = new System.IO.StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
                    var answer = Encoding.UTF8.GetBytes(handler(context.Request, body) ?? "");
                    Requests.Add(context.Request);
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
