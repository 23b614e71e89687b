using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Project.Tests.CoreLibs
{
    /// <summary>
    /// A stand-in server on 127.0.0.1 (free port): answers each request with what the handler computes from it
    /// and its body (a handler that returns null has written the answer itself), keeps the requests it got,
    /// and stops when disposed.
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public readonly BlockingCollection<HttpListenerRequest> Requests = new BlockingCollection<HttpListenerRequest>();
        public string Url { get; }

        public LocalServer(Func<HttpListenerContext, string, string> handler)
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
                    try
                    {
                        string body;
                        using (var reader = new System.IO.StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
                        var answer = handler(context, body);
                        Requests.Add(context.Request);
                        if (answer == null) continue;
                        var bytes = Encoding.UTF8.GetBytes(answer);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                    catch (Exception) { }
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
