// Starts the Google stand-in on its own (the tests start GoogleStandInServer in-process): it answers from a
// data folder and prints its address, which GoogleBaseAddress is set to. The folder holds (each part optional):
//   profile.json          the account's profile, as user info answers it ("email" names the account)
//   password.txt          the account's password for the Android-client sign-in
//   contacts.json         the account's contacts (a JSON list of People connections)
//   calendars/<id>.json   the events of the calendar <id> (a JSON list); the calendar list names each one
//   drive/...             Drive files, each subfolder a Drive folder
//   appdata/...           the Drive app data, each file named by its path below appdata/ (e.g. dev1/device.json)
// Run: mono GoogleStandIn.exe <folder> [port]   (Enter stops it)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Newtonsoft.Json;

namespace GoogleStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string folder = args[0];
            using (var server = new GoogleStandInServer(args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                var profile = JsonConvert.DeserializeObject<Dictionary<string, string>>(Read(folder, "profile.json") ?? "{}");
                foreach (var p in profile)
                    server.UserInfo[p.Key] = p.Value;
                string password = Read(folder, "password.txt");
                if (profile.TryGetValue("email", out var email) && password != null)
                    server.Passwords[email] = password.Trim();
                server.Lists["people.googleapis.com/v1/people/me/connections"] = ("connections", JsonConvert.DeserializeObject<List<object>>(Read(folder, "contacts.json") ?? "[]"));
                var calendars = new List<object>();
                foreach (var file in Files(Path.Combine(folder, "calendars"), SearchOption.TopDirectoryOnly))
                {
                    string id = Path.GetFileNameWithoutExtension(file);
                    calendars.Add(new { id });
                    server.Lists["content.googleapis.com/calendar/v3/calendars/" + id + "/events"] = ("items", JsonConvert.DeserializeObject<List<object>>(File.ReadAllText(file)));
                }
                server.Lists["content.googleapis.com/calendar/v3/users/me/calendarList"] = ("items", calendars);
                AddDriveFolder(server, Path.Combine(folder, "drive"), "root");
                string appData = Path.Combine(folder, "appdata");
                foreach (var file in Files(appData, SearchOption.AllDirectories))
                    AddDriveFile(server, file, file.Substring(appData.Length + 1).Replace('\\', '/'), "appDataFolder");
                Console.WriteLine($"Google stand-in on {server.BaseAddress} (set GoogleBaseAddress to it; Enter stops it)");
                Console.ReadLine();
            }
        }

        private static string Read(string folder, string name) =>
            File.Exists(Path.Combine(folder, name)) ? File.ReadAllText(Path.Combine(folder, name)) : null;

        private static IEnumerable<string> Files(string folder, SearchOption depth) =>
            Directory.Exists(folder) ? Directory.GetFiles(folder, "*", depth).OrderBy(p => p) : Enumerable.Empty<string>();

        /// <summary>The files of a folder under the Drive folder parent, each subfolder a Drive folder of its own.</summary>
        private static void AddDriveFolder(GoogleStandInServer server, string folder, string parent)
        {
            foreach (var file in Files(folder, SearchOption.TopDirectoryOnly))
                AddDriveFile(server, file, Path.GetFileName(file), parent);
            if (!Directory.Exists(folder))
                return;
            foreach (var sub in Directory.GetDirectories(folder).OrderBy(p => p))
                AddDriveFolder(server, sub, AddDriveFile(server, sub, Path.GetFileName(sub), parent));
        }

        private static string AddDriveFile(GoogleStandInServer server, string path, string name, string parent)
        {
            bool isFolder = Directory.Exists(path);
            var file = new DriveFile
            {
                Id = "f" + server.DriveFiles.Count,
                Name = name,
                Parent = parent,
                CreatedTime = Directory.GetLastWriteTimeUtc(path).ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                MimeType = isFolder ? "application/vnd.google-apps.folder" : MimeMapping.GetMimeMapping(path),
                Content = isFolder ? new byte[0] : File.ReadAllBytes(path)
            };
            server.DriveFiles.Add(file);
            return file.Id;
        }
    }
}
