// Stands in for Google's sign-in and data services (the browser sign-in page, OAuth token exchange,
// the Android-client sign-in, user info, People contacts, Calendar, Photos, Drive list/download).
// Serves on 127.0.0.1 only, answers from the data it is given (by the tests, or by Program from a data
// folder; lists a page at a time by the tokens it hands out), and stops as LoopbackServer does. Paths are
// "/<google host>/<path>", which is what Core.Google.GoogleServer.Url makes of each address.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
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
        public string CreatedTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        public string MimeType = "application/octet-stream";
        public byte[] Content;
    }

    public class GoogleStandInServer : LoopbackServer
    {
        private int _issued;
        /// <summary>Authorization codes handed out by the sign-in page and not yet exchanged.</summary>
        private readonly HashSet<string> _codes = new HashSet<string>();

        public string RefreshToken { get; set; } = "test-refresh";
        /// <summary>Access tokens issued so far; data requests need one of them.</summary>
        public HashSet<string> AccessTokens { get; } = new HashSet<string>();
        /// <summary>When set, every data request answers 401 as for an expired token.</summary>
        public bool TokenExpired { get; set; }
        /// <summary>Path (host/path, no query) -> status to answer instead of the data.</summary>
        public Dictionary<string, HttpStatusCode> Failures { get; } = new Dictionary<string, HttpStatusCode>();
        /// <summary>Profile returned by the user info endpoint.</summary>
        public Dictionary<string, string> UserInfo { get; } = new Dictionary<string, string>();
        /// <summary>Path (host/path, no query) -> the JSON member that holds the list, and its items.</summary>
        public Dictionary<string, (string Member, List<object> Items)> Lists { get; } = new Dictionary<string, (string, List<object>)>();
        public List<DriveFile> DriveFiles { get; } = new List<DriveFile>();
        /// <summary>Items per page when the request names no page size.</summary>
        public int PageSize { get; set; } = 100;
        /// <summary>Email -> password accepted by the Android-client sign-in.</summary>
        public Dictionary<string, string> Passwords { get; } = new Dictionary<string, string>();
        /// <summary>Emails whose Android-client sign-in asks for a second step in a browser.</summary>
        public HashSet<string> SecondStep { get; } = new HashSet<string>();

        public GoogleStandInServer(int port = 0) : base(port)
        {
        }

        protected override void Fail(HttpListenerContext context, Exception e) =>
            Send(context, HttpStatusCode.InternalServerError, "text/plain", Encoding.UTF8.GetBytes(e.Message));

        protected override void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimStart('/');
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();

            if (path == "accounts.google.com/o/oauth2/auth")
            {
                Authorize(context);
                return;
            }
            if (path == "accounts.google.com/o/oauth2/token")
            {
                Token(context, HttpUtility.ParseQueryString(body));
                return;
            }
            if (path == "android.clients.google.com/auth")
            {
                AndroidSignIn(context, HttpUtility.ParseQueryString(body));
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
                string spaces = request.QueryString["spaces"] ?? "drive";
                var files = DriveFiles.Where(p => (p.Parent == "appDataFolder") == (spaces == "appDataFolder"));
                string q = request.QueryString["q"];
                if (!string.IsNullOrEmpty(q))
                {
                    string parent = q.Split('\'')[1];
                    files = files.Where(p => p.Parent == parent);
                }
                Page(context, request.QueryString, "files", files.Select(p => (object)new { id = p.Id, name = p.Name, size = p.Content.LongLength.ToString(), createdTime = p.CreatedTime, mimeType = p.MimeType }).ToList());
            }
            else if (path.StartsWith("www.googleapis.com/drive/v3/files/") && request.QueryString["alt"] == "media")
            {
                var file = DriveFiles.FirstOrDefault(p => p.Id == path.Substring("www.googleapis.com/drive/v3/files/".Length));
                if (file == null)
                    Json(context, HttpStatusCode.NotFound, new { error = new { code = 404 } });
                else
                    Send(context, HttpStatusCode.OK, "application/octet-stream", file.Content);
            }
            else if (Lists.TryGetValue(path, out var list))
            {
                var paging = request.HttpMethod == "POST" ? HttpUtility.ParseQueryString("") : request.QueryString;
                if (request.HttpMethod == "POST" && body.Length > 0)
                    foreach (var p in JsonConvert.DeserializeObject<Dictionary<string, object>>(body))
                        paging[p.Key] = p.Value?.ToString();
                Page(context, paging, list.Member, list.Items);
            }
            else
            {
                Json(context, HttpStatusCode.NotFound, new { error = new { code = 404 } });
            }
        }

        /// <summary>
        /// One page of items: pageToken is the token an earlier page handed out (none: the first page),
        /// pageSize the count (none or 0: PageSize); nextPageToken comes while items remain.
        /// </summary>
        private void Page(HttpListenerContext context, NameValueCollection paging, string member, List<object> items)
        {
            string token = paging["pageToken"];
            int start = 0;
            if (!string.IsNullOrEmpty(token) && !(token.StartsWith("page-") && int.TryParse(token.Substring(5), out start) && start >= 0 && start <= items.Count))
            {
                Json(context, HttpStatusCode.BadRequest, new { error = new { code = 400, message = "Invalid page token" } });
                return;
            }
            int size = int.TryParse(paging["pageSize"], out var asked) && asked > 0 ? asked : PageSize;
            var page = new Dictionary<string, object> { { member, items.Skip(start).Take(size).ToList() } };
            if (start + size < items.Count)
                page["nextPageToken"] = "page-" + (start + size);
            Json(context, HttpStatusCode.OK, page);
        }

        /// <summary>
        /// The sign-in page: the user is taken as signed in, and the browser is sent back to
        /// redirect_uri with a new authorization code and the state it was given.
        /// </summary>
        private void Authorize(HttpListenerContext context)
        {
            string redirect = context.Request.QueryString["redirect_uri"];
            if (context.Request.QueryString["response_type"] != "code" || string.IsNullOrEmpty(redirect))
            {
                Send(context, HttpStatusCode.BadRequest, "text/plain", Encoding.UTF8.GetBytes("invalid_request"));
                return;
            }
            string code = "code-" + Interlocked.Increment(ref _issued);
            lock (_codes)
                _codes.Add(code);
            string state = context.Request.QueryString["state"];
            context.Response.Redirect(redirect + "?code=" + code + (state == null ? "" : "&state=" + Uri.EscapeDataString(state)));
            context.Response.Close();
        }

        /// <summary>
        /// The Android-client sign-in: a form with Email, Passwd and service, answered with
        /// "key=value" lines (Auth=token, or Error=... and for a second step Url=...).
        /// </summary>
        private void AndroidSignIn(HttpListenerContext context, NameValueCollection form)
        {
            string email = form["Email"] ?? "";
            string answer;
            var status = HttpStatusCode.Forbidden;
            if (!Passwords.TryGetValue(email, out var password) || password != form["Passwd"])
                answer = "Error=BadAuthentication\n";
            else if (SecondStep.Contains(email))
                answer = "Error=NeedsBrowser\nUrl=" + BaseAddress + "/accounts.google.com/signin/continue?Email=" + Uri.EscapeDataString(email) + "\n";
            else
            {
                string token = "access-" + Interlocked.Increment(ref _issued);
                lock (AccessTokens)
                    AccessTokens.Add(token);
                answer = "Auth=" + token + "\n";
                status = HttpStatusCode.OK;
            }
            Send(context, status, "text/plain", Encoding.UTF8.GetBytes(answer));
        }

        private void Token(HttpListenerContext context, NameValueCollection form)
        {
            bool granted;
            lock (_codes)
                granted = form["grant_type"] == "authorization_code" ? _codes.Remove(form["code"] ?? "")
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
    }
}
