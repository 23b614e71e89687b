using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Core.Google.AndroidBackup.Models;
using Core.Google.HttpRequest;
using Core.Google.Model.HttpRequest;
using Core.Json;

namespace Core.Google.AndroidBackup
{
    /// <summary>
    /// Signs in with the account's email and password (the phone's sign-in form) and reads the
    /// phone backups kept in the account's Drive app data.
    /// </summary>
    public class GoogleMobileService
    {
        /// <summary>
        /// Raised with the address to open when the account asks for a second step in a browser.
        /// </summary>
        public event Action<string> GoogleTwoVerificationEvent;

        private readonly string _account;
        private readonly string _password;
        private string _token;
        private Dictionary<string, string> _files;

        public GoogleMobileService(string account, string password)
        {
            _account = account;
            _password = password;
        }

        public bool InitService()
        {
            return SignIn("oauth2:https://www.googleapis.com/auth/drive.appdata");
        }

        public bool InitMessageService()
        {
            return _token != null || InitService();
        }

        public List<DeviceModel> GetListDevicesModel()
        {
            return ListFiles().Keys.Where(p => p.EndsWith("/device.json"))
                .Select(p => Read<DeviceModel>(p)).Where(p => p != null).ToList();
        }

        public List<Call> GetCalls(string deviceId)
        {
            return Read<List<Call>>(deviceId + "/calls.json") ?? new List<Call>();
        }

        public List<Message> GetMessages(string deviceId)
        {
            return Read<List<Message>>(deviceId + "/messages.json") ?? new List<Message>();
        }

        public List<WifiConfig> GetWifiConfig(string deviceId)
        {
            return Read<List<WifiConfig>>(deviceId + "/wifi.json") ?? new List<WifiConfig>();
        }

        /// <summary>
        /// The answer is "key=value" lines: Auth holds the token; Error=NeedsBrowser comes with
        /// the Url of the second step.
        /// </summary>
        private bool SignIn(string service)
        {
            var form = new Dictionary<string, string> { { "Email", _account }, { "Passwd", _password }, { "service", service } };
            var response = Task.Run(() => new HttpConnection().SendFormUlr(GoogleServer.Url("https://android.clients.google.com/auth"), form)).Result;
            var lines = (response?.Body ?? "").Split('\n').Select(p => p.Trim().Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2).GroupBy(p => p[0]).ToDictionary(p => p.Key, p => p.First()[1]);
            if (lines.TryGetValue("Auth", out var token))
            {
                _token = token;
                return true;
            }
            if (lines.TryGetValue("Error", out var error) && error == "NeedsBrowser" && lines.ContainsKey("Url"))
            {
                GoogleTwoVerificationEvent?.Invoke(lines["Url"]);
            }
            Trace.TraceWarning("Google mobile sign in failed: " + response?.HttpStatusCode + " " + error);
            return false;
        }

        private Dictionary<string, string> ListFiles()
        {
            if (_files == null)
            {
                var body = Get("https://www.googleapis.com/drive/v3/files?spaces=appDataFolder&fields=files(id,name)");
                var list = body == null ? null : JsonConvert.DeserializeObject<FileList>(body);
                _files = list?.files?.GroupBy(p => p.name).ToDictionary(p => p.Key, p => p.First().id) ?? new Dictionary<string, string>();
            }
            return _files;
        }

        private T Read<T>(string name) where T : class
        {
            if (!ListFiles().TryGetValue(name, out var id))
            {
                return null;
            }
            var body = Get("https://www.googleapis.com/drive/v3/files/" + id + "?alt=media");
            return body == null ? null : JsonConvert.DeserializeObject<T>(body);
        }

        private string Get(string url)
        {
            var data = new HttpRequestData
            {
                Url = GoogleServer.Url(url),
                Headers = new Dictionary<string, string> { { "Authorization", "Bearer " + _token } }
            };
            var res = Task.Run(() => new HttpConnection().Request(data, RequestMethod.Get)).Result;
            return res.HttpStatusCode == System.Net.HttpStatusCode.OK ? res.Body : null;
        }

        private class FileList
        {
            public List<DriveFileName> files { get; set; }
        }

        private class DriveFileName
        {
            public string id { get; set; }
            public string name { get; set; }
        }
    }
}
