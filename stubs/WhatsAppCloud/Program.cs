// Stands in for WhatsAppCloud.exe, the helper beside the program that WhatsAppGoogleBackupClient (Service.Google) drives to
// reach the WhatsApp backups in a Google account's Drive. It signs in as the Android client does and reads the
// Drive app data through Google's services at GoogleBaseAddress (environment variable, else this program's
// appSettings; unset: Google's own addresses), as Core.Google.GoogleServer.Url forms them. A backup is the app
// data under com.whatsapp/<phone>/: metadata.json ({"version", "Password_protected", "Messages"}) and the
// backup's files under files/ (files/Databases/msgstore.db.crypt12, files/Media/...).
//   info <email> <password> <androidId>        nine "key: value" lines per backup, then info_end
//   -list <email> <password> <phone>           one line per file of the backup
//   sync <email> <password> <phone> <folder>   writes the backup's files into the folder, a line
//                                              Progress:<n>%<file> after each, then Download_Finished_calriVio
// A refused sign-in prints "error_end: " and the service's error (BadAuthentication, NeedsBrowser, ...), an
// account without backups "Unable to locate google drive file map for: com.whatsapp", other failures
// "error_end: <reason>".
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace WhatsAppCloud
{
    public static class Program
    {
        private const string App = "com.whatsapp";
        private static readonly HttpClient Http = new HttpClient();
        private static string _server;

        private class DriveFile
        {
            public string id, name, size, createdTime, mimeType;
        }

        private class DriveList
        {
            public List<DriveFile> files;
            public string nextPageToken;
        }

        public static int Main(string[] args)
        {
            _server = (Environment.GetEnvironmentVariable("GoogleBaseAddress") ?? ConfigurationManager.AppSettings["GoogleBaseAddress"])?.TrimEnd('/');
            try
            {
                if (!SignIn(args[1], args[2], args[0] == "info" ? args[3] : null))
                    return 1;
                // Each backup's files, named below com.whatsapp/<phone>/.
                var backups = AppData().Where(p => p.name.StartsWith(App + "/") && p.name.Count(c => c == '/') > 1)
                    .GroupBy(p => p.name.Split('/')[1])
                    .ToDictionary(p => p.Key, p => p.Select(f => { f.name = f.name.Substring(App.Length + p.Key.Length + 2); return f; }).ToList());
                if (backups.Count == 0)
                {
                    Console.WriteLine("Unable to locate google drive file map for: " + App);
                    return 1;
                }
                if (args[0] == "info")
                {
                    foreach (var backup in backups)
                        Info(backup.Key, backup.Value);
                    Console.WriteLine("info_end");
                    return 0;
                }
                if (!backups.TryGetValue(args[3], out var found))
                    throw new Exception("no backup for " + args[3]);
                var files = found.Where(p => p.name.StartsWith("files/")).ToList();
                if (args[0] == "-list")
                    files.ForEach(p => Console.WriteLine(p.name));
                else if (args[0] == "sync")
                    Sync(files, args[4]);
                else
                    throw new Exception("unknown command " + args[0]);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("error_end: " + e.GetBaseException().Message);
                return 1;
            }
        }

        private static string Url(string url) => _server == null ? url : _server + "/" + url.Substring(url.IndexOf("://") + 3);

        /// <summary>The Android-client sign-in: its answer is "key=value" lines, Auth holding the token.</summary>
        private static bool SignIn(string email, string password, string androidId)
        {
            var form = new Dictionary<string, string> { { "Email", email }, { "Passwd", password }, { "service", "oauth2:https://www.googleapis.com/auth/drive.appdata" } };
            if (androidId != null)
                form["androidId"] = androidId;
            var answer = Http.PostAsync(Url("https://android.clients.google.com/auth"), new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result
                .Split('\n').Select(p => p.Trim()).ToList();
            string token = answer.FirstOrDefault(p => p.StartsWith("Auth="));
            if (token == null)
            {
                Console.WriteLine("error_end: " + (answer.FirstOrDefault(p => p.StartsWith("Error=")) ?? "the sign-in gave no token"));
                return false;
            }
            Http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.Substring(5));
            return true;
        }

        /// <summary>Every file of the Drive app data, a page at a time.</summary>
        private static List<DriveFile> AppData()
        {
            var files = new List<DriveFile>();
            string page = null;
            do
            {
                var list = JsonConvert.DeserializeObject<DriveList>(Http.GetStringAsync(Url("https://www.googleapis.com/drive/v3/files?spaces=appDataFolder&fields=nextPageToken,files(id,name,size,createdTime,mimeType)"
                    + (page == null ? "" : "&pageToken=" + Uri.EscapeDataString(page)))).Result, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                files.AddRange(list.files);
                page = list.nextPageToken;
            } while (page != null);
            return files;
        }

        private static byte[] Download(DriveFile file) =>
            Http.GetByteArrayAsync(Url("https://www.googleapis.com/drive/v3/files/" + file.id + "?alt=media")).Result;

        private static void Info(string phone, List<DriveFile> backup)
        {
            var metadata = backup.FirstOrDefault(p => p.name == "metadata.json");
            var values = metadata == null ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(Download(metadata)));
            var files = backup.Where(p => p.name.StartsWith("files/")).ToList();
            var media = files.Where(p => p.name.StartsWith("files/Media/")).ToList();
            double size = files.Sum(p => long.Parse(p.size));
            var units = new[] { "B", "KiB", "MiB", "GiB" };
            int unit = 0;
            for (; size >= 1024 && unit < units.Length - 1; unit++)
                size /= 1024;
            Console.WriteLine("name: " + phone);
            Console.WriteLine("time: " + files.Select(p => p.createdTime).DefaultIfEmpty("").Max());
            Console.WriteLine($"size: {size:0.#} {units[unit]}");
            foreach (var key in new[] { "version", "Password_protected", "Messages" })
                Console.WriteLine(key + ": " + (values.TryGetValue(key, out var value) ? value : ""));
            Console.WriteLine("Media_files: " + media.Count);
            Console.WriteLine("Photos: " + media.Count(p => p.mimeType.StartsWith("image/")));
            Console.WriteLine("Videos: " + media.Count(p => p.mimeType.StartsWith("video/")));
        }

        /// <summary>
        /// The client ends the folder with a backslash so that its closing quote stays a quote; the files go below
        /// the folder under their names in the backup.
        /// </summary>
        private static void Sync(List<DriveFile> files, string folder)
        {
            folder = folder.TrimEnd('\\');
            long total = files.Sum(p => long.Parse(p.size)), done = 0;
            foreach (var file in files)
            {
                var data = Download(file);
                string target = Path.Combine(folder, file.name);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllBytes(target, data);
                done += data.Length;
                Console.WriteLine($"Progress:{(total == 0 ? 100 : done * 100 / total)}%{file.name}");
            }
            Console.WriteLine("Download_Finished_calriVio");
        }
    }
}
