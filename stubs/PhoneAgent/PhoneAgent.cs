// Stands in for the phone-side agent app: serves, on 127.0.0.1, the HTTP endpoints (AdHttpRequestURLManager's
// paths) and the WebSockets (status 9999, cleaning 2487) the code calls, on the local ports that the adb stand-in
// forwards. Every answer is computed from the device folder <root>/devices/<serial>/ (props.txt, contacts.json, simcontacts.json,
// calllog.json, messages.json, packages.txt, sdcard/..., root/... for paths outside the storage, such as /data/data/...);
// uploads are written there at the path they name. <root>/devices/<serial>/errors.txt lines "<path> <code>"
// make that path answer with the HTTP error code. It stops by itself after an idle period.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace PhoneAgentStandIn
{
    public class PhoneAgent : IDisposable
    {
        private const int StatusSocketPort = 9999;
        private readonly string _root;
        private readonly TimeSpan _idle;
        private TcpListener _control;
        private readonly ConcurrentDictionary<int, Forward> _forwards = new ConcurrentDictionary<int, Forward>();
        private readonly ConcurrentDictionary<string, string> _queryResults = new ConcurrentDictionary<string, string>();
        private DateTime _lastActivity = DateTime.UtcNow;
        private Timer _idleTimer;
        private int _queryId;

        public ManualResetEvent Stopped { get; } = new ManualResetEvent(false);

        /// <summary>Pause after each 64 KB piece of a download, so a test can act while a transfer runs.</summary>
        public int ChunkDelayMilliseconds { get; set; }
        public int ControlPort { get; private set; }

        private class Forward
        {
            public string Serial;
            public int Remote;
            public TcpListener Listener;
        }

        public PhoneAgent(string root, TimeSpan? idle = null)
        {
            _root = root;
            _idle = idle ?? TimeSpan.FromSeconds(120);
        }

        public void Start()
        {
            _control = new TcpListener(IPAddress.Loopback, 0);
            _control.Start();
            ControlPort = ((IPEndPoint)_control.LocalEndpoint).Port;
            File.WriteAllText(Path.Combine(_root, "agent.port"), ControlPort.ToString());
            Accept(_control, null);
            _idleTimer = new Timer(_ => { if (DateTime.UtcNow - _lastActivity > _idle) Stop(); }, null, 1000, 1000);
        }

        public void Stop()
        {
            _idleTimer?.Dispose();
            try { _control?.Stop(); } catch { }
            foreach (Forward f in _forwards.Values)
                try { f.Listener.Stop(); } catch { }
            _forwards.Clear();
            try { File.Delete(Path.Combine(_root, "agent.port")); } catch { }
            Stopped.Set();
        }

        public void Dispose() => Stop();

        private string DeviceDir(string serial) => Path.Combine(_root, "devices", serial);

        private void Accept(TcpListener listener, Forward forward)
        {
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch { return; }
                    _lastActivity = DateTime.UtcNow;
                    new Thread(() => Serve(client, forward)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client, Forward forward)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    // A forward whose device left the data folder accepts and drops, as adb does for an unplugged phone.
                    if (forward != null && !Directory.Exists(DeviceDir(forward.Serial)))
                        return;
                    Request request = Request.Read(stream);
                    if (request == null)
                        return;
                    if (forward == null)
                        Control(request, stream);
                    else if (request.Headers.TryGetValue("sec-websocket-key", out string key))
                        WebSocketSession(stream, key, forward);
                    else
                        Http(request, stream, forward.Serial);
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        private void Control(Request request, Stream stream)
        {
            string serial = request.Query("serial");
            if (request.Path == "/forward")
            {
                int local = int.Parse(request.Query("local"));
                if (_forwards.TryRemove(local, out Forward old))
                    old.Listener.Stop();
                Forward f = new Forward { Serial = serial, Remote = int.Parse(request.Query("remote")), Listener = new TcpListener(IPAddress.Loopback, local) };
                f.Listener.Start();
                _forwards[local] = f;
                Accept(f.Listener, f);
                Respond(stream, 200, local + "\r\n");
            }
            else if (request.Path == "/unforward")
            {
                foreach (KeyValuePair<int, Forward> f in _forwards.Where(f => f.Value.Serial == serial && (request.Query("local") == null || f.Key.ToString() == request.Query("local"))).ToList())
                    if (_forwards.TryRemove(f.Key, out Forward removed))
                        removed.Listener.Stop();
                Respond(stream, 200, "");
            }
            else
                Respond(stream, 404, "");
        }

        #region HTTP

        private void Http(Request request, Stream stream, string serial)
        {
            string dir = DeviceDir(serial);
            string errors = Path.Combine(dir, "errors.txt");
            if (File.Exists(errors))
            {
                string code = File.ReadAllLines(errors).Select(l => l.Split(' ')).Where(p => p.Length == 2 && p[0] == request.Path).Select(p => p[1]).FirstOrDefault();
                if (code != null)
                {
                    Respond(stream, int.Parse(code), "");
                    return;
                }
            }
            switch (request.Path)
            {
                case "/deviceinfo": Respond(stream, 200, JsonConvert.SerializeObject(DeviceInfo(dir))); return;
                case "/backup/contact": Respond(stream, 200, Contacts(dir, "contacts.json")); return;
                case "/simcontact": Respond(stream, 200, Contacts(dir, "simcontacts.json")); return;
                case "/backup/calllog": Respond(stream, 200, CallLog(dir)); return;
                case "/backup/photo": Respond(stream, 200, Photos(dir)); return;
                case "/backup/app": Respond(stream, 200, Apps(dir, request.Body)); return;
                case "/backup/apk": Respond(stream, 200, ApkFiles(dir)); return;
                case "/query": Respond(stream, 200, Query(dir, request.Body)); return;
                case "/filelist":
                case "/sdcardfilelist": Respond(stream, 200, FileList(dir, request.Body)); return;
                case "/deletefile":
                case "/sdcarddeletefile": Respond(stream, 200, DeleteFiles(dir, request.Body)); return;
                case "/download": Download(stream, dir, request.Query("path")); return;
                case "/whatsappbackup": Download(stream, dir, "/data/data/com.fwhatsapp/" + (request.Query("path") ?? "").TrimStart('/')); return;
                case "/checkexistmedialist": Respond(stream, 200, JsonConvert.SerializeObject(JsonConvert.DeserializeObject<List<string>>(request.Body).Where(p => File.Exists(ToLocal(dir, p))))); return;
                case "/restore/file": Respond(stream, 200, Upload(dir, request, "success")); return;
                case "/googlebackupinsert": Respond(stream, 200, Upload(dir, request, "insert ok")); return;
            }
            if (request.Query("category") == "download")
            {
                Download(stream, dir, Uri.UnescapeDataString(request.Path.Substring(1).Replace('+', ' ')));
                return;
            }
            if (request.Path.StartsWith("/queryresult/") && _queryResults.TryRemove(request.Path.Substring(13), out string rows))
                Respond(stream, 200, rows);
            else
                Respond(stream, 404, "");
        }

        private static Dictionary<string, string> Props(string dir)
        {
            string file = Path.Combine(dir, "props.txt");
            return File.Exists(file)
                ? File.ReadAllLines(file).Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim())
                : new Dictionary<string, string>();
        }

        private static JArray ReadJson(string dir, string name)
        {
            string file = Path.Combine(dir, name);
            return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
        }

        private static string Sdcard(string dir) => Path.Combine(dir, "sdcard");

        private static string ToLocal(string dir, string devicePath)
        {
            string p = (devicePath ?? "").Replace('\\', '/');
            if (p.StartsWith("/data/"))
                return Path.Combine(dir, "root", p.TrimStart('/'));
            foreach (string prefix in new[] { "/storage/emulated/0", "/sdcard" })
                if (p.StartsWith(prefix))
                    p = p.Substring(prefix.Length);
            return Path.Combine(Sdcard(dir), p.TrimStart('/'));
        }

        private static string ToDevice(string dir, string local) => "/sdcard/" + local.Substring(Sdcard(dir).Length).Replace('\\', '/').TrimStart('/');

        private static IEnumerable<string> AllFiles(string dir) =>
            Directory.Exists(Sdcard(dir)) ? Directory.GetFiles(Sdcard(dir), "*", SearchOption.AllDirectories).OrderBy(f => f) : Enumerable.Empty<string>();

        private static object DeviceInfo(string dir)
        {
            Dictionary<string, string> p = Props(dir);
            string Get(string key) => p.TryGetValue(key, out string v) ? v : "";
            long total = long.TryParse(Get("storage.total"), out long t) ? t : 32L << 30;
            long used = AllFiles(dir).Sum(f => new FileInfo(f).Length);
            return new
            {
                androidVersion = Get("ro.build.version.release"),
                deviceBrand = Get("ro.product.brand"),
                deviceModel = Get("ro.product.model"),
                deviceName = Get("ro.product.name"),
                screenSize = Get("screen.size"),
                imei = Get("imei"),
                isRoot = Get("ro.standin.root") == "1" ? "true" : "false",
                subPlatform = Get("sub.platform"),
                storageDataList = new[] { new { storageKind = "internal", totalSize = total, available = total - used, rootPath = "/storage/emulated/0", description = "Internal storage" } }
            };
        }

        private static readonly string[] PhotoTypes = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp", ".heic" };

        private static byte[] Photos(string dir)
        {
            Pb device = new Pb();
            foreach (IGrouping<string, string> album in AllFiles(dir).Where(f => f.Contains(Path.Combine("sdcard", "DCIM")) && PhotoTypes.Contains(Path.GetExtension(f).ToLower())).GroupBy(Path.GetDirectoryName))
            {
                Pb a = new Pb().Str(3, Path.GetFileName(album.Key)).I64(5, album.Count());
                foreach (string file in album)
                {
                    FileInfo info = new FileInfo(file);
                    string path = ToDevice(dir, file);
                    a.Msg(100, new Pb().Str(2, Path.GetFileName(album.Key)).Str(3, info.Name).Str(4, Path.GetFileNameWithoutExtension(file))
                        .Str(6, "/download?path=" + Uri.EscapeDataString(path)).Str(8, "image/" + info.Extension.TrimStart('.').ToLower())
                        .I64(9, info.Length).I64(11, new DateTimeOffset(info.LastWriteTimeUtc).ToUnixTimeMilliseconds()).Str(19, path));
                }
                device.Msg(3, a);
            }
            return device.ToArray();
        }

        private static byte[] Contacts(string dir, string file)
        {
            Pb device = new Pb();
            int id = 0;
            foreach (JObject c in ReadJson(dir, file))
            {
                Pb contact = new Pb().I64(1, ++id).Msg(101, new Pb().Str(1, "name").Str(2, (string)c["name"]));
                foreach (JToken phone in c["phones"] ?? new JArray())
                    contact.Msg(119, new Pb().Str(1, "mobile").Str(2, (string)phone));
                device.Msg(8, contact);
            }
            return device.ToArray();
        }

        private static string ContactName(string dir, string number) =>
            ReadJson(dir, "contacts.json").OfType<JObject>().Where(c => (c["phones"] ?? new JArray()).Any(p => (string)p == number)).Select(c => (string)c["name"]).FirstOrDefault() ?? "";

        private static byte[] CallLog(string dir)
        {
            Pb device = new Pb();
            int id = 0;
            foreach (IGrouping<string, JObject> number in ReadJson(dir, "calllog.json").OfType<JObject>().GroupBy(c => (string)c["number"]))
            {
                string name = ContactName(dir, number.Key);
                Pb contact = new Pb().I64(1, number.Count()).Str(2, name).Str(3, number.Key);
                foreach (JObject call in number)
                    contact.Msg(100, new Pb().I64(1, ++id).Str(2, name).Str(3, number.Key).I64(4, (long)call["date"]).Str(8, (string)call["type"]).I64(9, (long)call["duration"]));
                device.Msg(9, contact);
            }
            return device.ToArray();
        }

        private static byte[] Apps(string dir, string body)
        {
            List<string> wanted = string.IsNullOrEmpty(body) ? null : JsonConvert.DeserializeObject<List<string>>(body);
            Dictionary<string, string> props = Props(dir);
            string file = Path.Combine(dir, "packages.txt");
            Pb device = new Pb();
            foreach (string package in (File.Exists(file) ? File.ReadAllLines(file) : new string[0]).Select(l => l.Trim()).Where(l => l.Length > 0))
                if (wanted == null || wanted.Contains(package))
                    device.Msg(15, new Pb().Str(5, props.TryGetValue(package + ".label", out string label) ? label : package.Split('.').Last())
                        .Str(6, package).Str(7, props.TryGetValue(package + ".version", out string version) ? version : "1.0"));
            return device.ToArray();
        }

        private static byte[] ApkFiles(string dir)
        {
            Dictionary<string, string> props = Props(dir);
            Pb device = new Pb();
            foreach (string file in AllFiles(dir).Where(f => Path.GetExtension(f).ToLower() == ".apk"))
            {
                FileInfo info = new FileInfo(file);
                string name = Path.GetFileNameWithoutExtension(file), path = ToDevice(dir, file);
                device.Msg(13, new Pb().Str(1, info.Name).Str(3, path).Str(4, "apk").Str(7, "/download?path=" + Uri.EscapeDataString(path))
                    .I64(9, new DateTimeOffset(info.LastWriteTimeUtc).ToUnixTimeMilliseconds()).I64(11, info.Length)
                    .Str(18, props.TryGetValue(name + ".package", out string package) ? package : name).Str(19, props.TryGetValue(name + ".version", out string version) ? version : "1.0"));
            }
            return device.ToArray();
        }

        /// <summary>
        /// Answers the content-provider query (/query, then /queryresult/n) with rows computed from messages.json and
        /// contacts.json: threads by address, canonical addresses, SMS rows and contact phone rows.
        /// </summary>
        private string Query(string dir, string body)
        {
            string uri = (string)JObject.Parse(body)["uri"];
            List<JObject> messages = ReadJson(dir, "messages.json").OfType<JObject>().ToList();
            List<string> addresses = messages.Select(m => (string)m["address"]).Distinct().ToList();
            object rows;
            if (uri == "content://sms/")
                rows = messages.Select((m, i) => new { _id = i + 1, thread_id = addresses.IndexOf((string)m["address"]) + 1, address = (string)m["address"], body = (string)m["body"], date = (long)m["date"], type = (int)m["type"], read = 1, status = (int?)m["status"] ?? ((int)m["type"] == 2 ? 0 : -1) });
            else if (uri == "content://mms-sms/conversations?simple=true")
                rows = addresses.Select((a, i) =>
                {
                    List<JObject> thread = messages.Where(m => (string)m["address"] == a).OrderBy(m => (long)m["date"]).ToList();
                    return new { _id = i + 1, recipient_ids = (i + 1).ToString(), snippet = (string)thread.Last()["body"], message_count = thread.Count, date = (long)thread.Last()["date"], type = 0 };
                });
            else if (uri == "content://mms-sms/canonical-addresses")
                rows = addresses.Select((a, i) => new { _id = i + 1, address = a });
            else if (uri == "content://com.android.contacts/data/phones")
                rows = ReadJson(dir, "contacts.json").OfType<JObject>().SelectMany((c, i) => (c["phones"] ?? new JArray()).Select(p => new { _id = i + 1, contact_id = i + 1, display_name = (string)c["name"], data1 = (string)p }));
            else
                rows = new object[0];
            string id = Interlocked.Increment(ref _queryId).ToString();
            _queryResults[id] = JsonConvert.SerializeObject(rows);
            return JsonConvert.SerializeObject(new { path = "/queryresult/" + id });
        }

        private string FileList(string dir, string body)
        {
            JObject track = string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body);
            string folder = ToLocal(dir, (string)(track["parentId"] ?? track["albumId"]));
            int start = (int?)track["start"] ?? 0, count = (int?)track["count"] ?? 100;
            List<string> entries = Directory.Exists(folder) ? Directory.GetFileSystemEntries(folder).OrderBy(e => e).ToList() : new List<string>();
            var list = entries.Skip(start).Take(count).Select(e => new
            {
                filePath = ToDevice(dir, e),
                displayName = Path.GetFileName(e),
                isFile = File.Exists(e),
                fileSize = File.Exists(e) ? new FileInfo(e).Length : 0,
                downloadUrl = "/download?path=" + Uri.EscapeDataString(ToDevice(dir, e))
            });
            return JsonConvert.SerializeObject(new { list, start = start + count >= entries.Count ? -1 : start + count });
        }

        private static string DeleteFiles(string dir, string body)
        {
            List<string> deleted = new List<string>();
            foreach (JObject item in (JArray)JObject.Parse(body)["delFileData"])
            {
                string local = ToLocal(dir, (string)item["fileId"]);
                if (File.Exists(local)) File.Delete(local);
                else if (Directory.Exists(local)) Directory.Delete(local, true);
                else continue;
                deleted.Add((string)item["fileId"]);
            }
            return deleted.Count == 0 ? "001" : JsonConvert.SerializeObject(deleted);
        }

        /// <summary>
        /// Writes the file part of a multipart upload at the device path in the "path" header (relative to the storage
        /// unless it names /data/...), or when that is empty, under the name in the "filename" header.
        /// </summary>
        private static string Upload(string dir, Request request, string answer)
        {
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(request.Data);
            int start = text.IndexOf("\r\n\r\n") + 4, end = text.LastIndexOf("\r\n--");
            string name = request.Headers.TryGetValue("path", out string path) && path.Length > 0 ? path : request.Headers["filename"];
            string target = ToLocal(dir, "/" + Uri.UnescapeDataString(name.Replace('+', ' ')).TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.WriteAllBytes(target, request.Data.Skip(start).Take(end - start).ToArray());
            return answer;
        }

        /// <summary>
        /// Streams a file in 64 KB pieces; when the device leaves the data folder during the transfer the connection
        /// is cut short, as an unplugged phone would.
        /// </summary>
        private void Download(Stream stream, string dir, string path)
        {
            string local = ToLocal(dir, path);
            if (!File.Exists(local))
            {
                Respond(stream, 404, "");
                return;
            }
            using (FileStream file = File.OpenRead(local))
            {
                WriteHead(stream, 200, "application/octet-stream", file.Length);
                byte[] buffer = new byte[64 * 1024];
                int read;
                while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (!Directory.Exists(dir))
                        return;
                    stream.Write(buffer, 0, read);
                    stream.Flush();
                    Thread.Sleep(ChunkDelayMilliseconds);
                }
            }
        }

        private static void WriteHead(Stream stream, int code, string type, long length)
        {
            byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 {code} {(HttpStatusCode)code}\r\nContent-Type: {type}\r\nContent-Length: {length}\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
        }

        private static void Respond(Stream stream, int code, string body) => Respond(stream, code, Encoding.UTF8.GetBytes(body), "application/json; charset=utf-8");

        private static void Respond(Stream stream, int code, byte[] body, string type = "application/octet-stream")
        {
            WriteHead(stream, code, type, body.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        #endregion

        #region WebSocket

        private void WebSocketSession(Stream stream, string key, Forward forward)
        {
            string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(head, 0, head.Length);
            string dir = DeviceDir(forward.Serial);
            if (forward.Remote == StatusSocketPort)
            {
                SendText(stream, "801");
                new Thread(() =>
                {
                    while (Directory.Exists(dir) && !Stopped.WaitOne(200)) { }
                    try { SendText(stream, "300"); } catch { }
                }) { IsBackground = true }.Start();
            }
            string message;
            while ((message = ReadText(stream)) != null)
            {
                _lastActivity = DateTime.UtcNow;
                if (forward.Remote == StatusSocketPort)
                {
                    if (message == "1") SendText(stream, "1");
                }
                else if (message == "ready")
                    SendText(stream, "I'm ready");
                else if (message == "close")
                    return;
                else if (message.StartsWith("{"))
                {
                    JObject task = JObject.Parse(message);
                    foreach (string file in AllFiles(dir))
                    {
                        FileInfo info = new FileInfo(file);
                        string ext = info.Extension.TrimStart('.').ToLower();
                        bool match = (string)task["type"] == "big"
                            ? info.Length >= (long)task["minsize"]
                            : file.Replace('\\', '/').Contains("/cache/") || (task["fileTypes"] as JArray ?? new JArray()).Any(t => ((string)t).TrimStart('.').ToLower() == ext);
                        if (match)
                            SendText(stream, JsonConvert.SerializeObject(new { path = ToDevice(dir, file), size = info.Length, fileType = ext }));
                    }
                    SendText(stream, "Scan Success");
                }
            }
        }

        private static readonly object _sendLock = new object();

        private static void SendText(Stream stream, string text)
        {
            byte[] payload = Encoding.UTF8.GetBytes(text);
            List<byte> frame = new List<byte> { 0x81 };
            if (payload.Length < 126) frame.Add((byte)payload.Length);
            else if (payload.Length < 65536) frame.AddRange(new byte[] { 126, (byte)(payload.Length >> 8), (byte)payload.Length });
            else { frame.Add(127); for (int i = 7; i >= 0; i--) frame.Add((byte)((long)payload.Length >> (8 * i))); }
            frame.AddRange(payload);
            lock (_sendLock)
                stream.Write(frame.ToArray(), 0, frame.Count);
        }

        /// <summary>Reads client frames until a text message is complete; null when the client closes.</summary>
        private static string ReadText(Stream stream)
        {
            List<byte> message = new List<byte>();
            while (true)
            {
                byte[] h = ReadExact(stream, 2);
                if (h == null) return null;
                int opcode = h[0] & 0x0F;
                long length = h[1] & 0x7F;
                if (length == 126) { byte[] l = ReadExact(stream, 2); length = (l[0] << 8) | l[1]; }
                else if (length == 127) { byte[] l = ReadExact(stream, 8); length = 0; foreach (byte b in l) length = (length << 8) | b; }
                byte[] mask = (h[1] & 0x80) != 0 ? ReadExact(stream, 4) : null;
                byte[] data = ReadExact(stream, (int)length) ?? new byte[0];
                for (int i = 0; mask != null && i < data.Length; i++) data[i] ^= mask[i % 4];
                if (opcode == 8) return null;
                if (opcode == 9 || opcode == 10) continue;
                message.AddRange(data);
                if ((h[0] & 0x80) != 0) return Encoding.UTF8.GetString(message.ToArray());
            }
        }

        private static byte[] ReadExact(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0) return null;
                offset += read;
            }
            return buffer;
        }

        #endregion

        private class Request
        {
            public string Method, Path, Body, RawQuery;
            public byte[] Data;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();

            public string Query(string name) =>
                (RawQuery ?? "").Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2 && p[0] == name).Select(p => Uri.UnescapeDataString(p[1])).FirstOrDefault();

            public static Request Read(Stream stream)
            {
                string line = ReadLine(stream);
                if (string.IsNullOrEmpty(line)) return null;
                string[] parts = line.Split(' ');
                Request r = new Request { Method = parts[0] };
                string target = parts.Length > 1 ? parts[1] : "/";
                int q = target.IndexOf('?');
                r.Path = (q < 0 ? target : target.Substring(0, q)).TrimEnd();
                r.RawQuery = q < 0 ? null : target.Substring(q + 1);
                while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0) r.Headers[line.Substring(0, colon).Trim().ToLower()] = line.Substring(colon + 1).Trim();
                }
                if (r.Headers.TryGetValue("expect", out string expect) && expect.ToLower() == "100-continue")
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
                int length = r.Headers.TryGetValue("content-length", out string cl) ? int.Parse(cl) : 0;
                r.Data = length > 0 ? ReadExact(stream, length) : new byte[0];
                r.Body = Encoding.UTF8.GetString(r.Data);
                return r;
            }

            private static string ReadLine(Stream stream)
            {
                List<byte> bytes = new List<byte>();
                int b;
                while ((b = stream.ReadByte()) >= 0 && b != '\n')
                    if (b != '\r') bytes.Add((byte)b);
                return b < 0 && bytes.Count == 0 ? null : Encoding.UTF8.GetString(bytes.ToArray());
            }
        }

        /// <summary>Protocol-buffers wire writer for the agent's backup replies (the device message's field numbers).</summary>
        private class Pb
        {
            private readonly MemoryStream _stream = new MemoryStream();

            private void Varint(ulong v)
            {
                while (v >= 0x80) { _stream.WriteByte((byte)(v | 0x80)); v >>= 7; }
                _stream.WriteByte((byte)v);
            }

            public Pb I64(int field, long value) { Varint((ulong)field << 3); Varint((ulong)value); return this; }

            public Pb Bytes(int field, byte[] value) { Varint(((ulong)field << 3) | 2); Varint((ulong)value.Length); _stream.Write(value, 0, value.Length); return this; }

            public Pb Str(int field, string value) => Bytes(field, Encoding.UTF8.GetBytes(value ?? ""));

            public Pb Msg(int field, Pb message) => Bytes(field, message.ToArray());

            public byte[] ToArray() => _stream.ToArray();
        }
    }
}
