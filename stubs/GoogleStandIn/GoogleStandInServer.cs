// Stands in for Google's sign-in and data services (OAuth token exchange, user info, People
// contacts, Calendar, Photos, Drive list/download). Serves on 127.0.0.1 only, answers from the
// data it is given, and stops when disposed or after an idle quarter hour. Paths are
// "/<google host>/<path>", which is what Core.Google.GoogleServer.Url makes of each address.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace GoogleStandIn
{
    public class DriveFile
    {
        public string Id;
        public string Name;
        public string Parent = "appDataFolder";
        public string CreatedTime = "2024-01-01T00:00:00Z";
        public byte[] Content;
    }

    public class GoogleStandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Timer _idleStop;
        private int _issued;

        /// <summary>The authorization code the token endpoint accepts.</summary>
        public string Code { get; set; } = "test-code";
        public string RefreshToken { get; set; } = "test-refresh";
        /// <summary>Access tokens issued so far; data requests need one of them.</summary>
        public HashSet<string> AccessTokens { get; } = new HashSet<string>();
        /// <summary>When set, every data request answers 401 as for an expired token.</summary>
        public bool TokenExpired { get; set; }
        /// <summary>Path (host/path, no query) -> status to answer instead of the data.</summary>
        public Dictionary<string, HttpStatusCode> Failures { get; } = new Dictionary<string, HttpStatusCode>();
        /// <summary>Profile returned by the user info endpoint.</summary>
        public Dictionary<string, string> UserInfo { get; } = new Dictionary<string, string>();
        /// <summary>Path (host/path, no query) -> object answered as JSON to GET or POST.</summary>
        public Dictionary<string, object> Resources { get; } = new Dictionary<string, object>();
        public List<DriveFile> DriveFiles { get; } = new List<DriveFile>();

        public string BaseAddress { get; }

        public GoogleStandInServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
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
                Send(context, HttpStatusCode.InternalServerError, "text/plain", Encoding.UTF8.GetBytes(e.Message));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimStart('/');
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();

            if (path == "accounts.google.com/o/oauth2/token")
            {
                Token(context, HttpUtility.ParseQueryString(body));
                return;
            }
            if (Failures.TryGetValue(path, out var failure))
            {
                Json(context, failure, new { error = new { code = (int)failure } });
                return;
            }
            string auth = request.Headers["Authorization"] ?? "";
            if (TokenExpired || !auth.StartsWith("Bearer ") || !AccessTokens.Contains(auth.Substring(7)))
            {
                Json(context, HttpStatusCode.Unauthorized, new { error = new { code = 401, status = "UNAUTHENTICATED" } });
                return;
            }

            if (path == "www.googleapis.com/oauth2/v1/userinfo")
            {
                Json(context, HttpStatusCode.OK, UserInfo);
            }
            else if (path == "www.googleapis.com/drive/v3/files")
            {
                var files = DriveFiles.AsEnumerable();
                string q = request.QueryString["q"];
                if (!string.IsNullOrEmpty(q))
                {
                    string parent = q.Split('\'')[1];
                    files = files.Where(p => p.Parent == parent);
                }
                Json(context, HttpStatusCode.OK, new
                {
                    files = files.Select(p => new { id = p.Id, name = p.Name, size = p.Content.LongLength.ToString(), createdTime = p.CreatedTime, mimeType = "application/octet-stream" })
                });
            }
            else if (path.StartsWith("www.googleapis.com/drive/v3/files/") && request.QueryString["alt"] == "media")
            {
                var file = DriveFiles.FirstOrDefault(p => p.Id == path.Substring("www.googleapis.com/drive/v3/files/".Length));
                if (file == null)
                    Json(context, HttpStatusCode.NotFound, new { error = new { code = 404 } });
                else
                    Send(context, HttpStatusCode.OK, "application/octet-stream", file.Content);
            }
            else if (Resources.TryGetValue(path, out var resource))
            {
                Json(context, HttpStatusCode.OK, resource);
            }
            else
            {
                Json(context, HttpStatusCode.NotFound, new { error = new { code = 404 } });
            }
        }

        private void Token(HttpListenerContext context, NameValueCollection form)
        {
            bool granted = form["grant_type"] == "authorization_code" ? form["code"] == Code
                : form["grant_type"] == "refresh_token" && form["refresh_token"] == RefreshToken;
            if (!granted)
            {
                Json(context, HttpStatusCode.BadRequest, new { error = "invalid_grant" });
                return;
            }
            string token = "access-" + Interlocked.Increment(ref _issued);
            lock (AccessTokens)
                AccessTokens.Add(token);
            Json(context, HttpStatusCode.OK, new { access_token = token, refresh_token = RefreshToken, token_type = "Bearer", expires_in = "3600" });
        }

        private static void Json(HttpListenerContext context, HttpStatusCode status, object value)
        {
            Send(context, status, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
        }

        private static void Send(HttpListenerContext context, HttpStatusCode status, string type, byte[] data)
        {
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.OutputStream.Close();
        }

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
