// Stands in for the Samsung firmware catalogue that "SamsungRomServer" names: DowngradeService lists firmware from
// it and the samloader stand-in downloads from it. Listens on 127.0.0.1 only and answers from a folder of packages,
// each named <model>_<region>_<PDA>.zip (its CP_<modem>.tar.md5 and CSC_<csc>.tar.md5 entries name the other versions):
//   /roms?model=&region=   the packages whose model or PDA is the one asked for (and of that region, when given), as
//                          a JSON list of Model, Region, PDA, CSC, ModemCP and BuildTime (the package's file time)
//   /firmware/<name>       the package itself
// The list is read from the folder at each request. It listens and stops as GoogleStandIn.LoopbackServer does.
// Run: mono FirmwareCatalogueStandIn.exe <folder> [port]   (set SamsungRomServer to the address it prints)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using GoogleStandIn;
using Newtonsoft.Json.Linq;

namespace FirmwareCatalogueStandIn
{
    public class CatalogueServer : LoopbackServer
    {
        public string Folder { get; }

        public CatalogueServer(string folder, int port = 0) : base(port)
        {
            Folder = folder;
        }

        protected override void Fail(HttpListenerContext context, Exception ex) =>
            Reply(context, 500, Encoding.UTF8.GetBytes(ex.Message));

        protected override void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path == "/roms")
            {
                string model = context.Request.QueryString["model"], region = context.Request.QueryString["region"];
                var roms = Roms().Where(p => ((string)p["Model"] == model || (string)p["PDA"] == model) && (string.IsNullOrEmpty(region) || (string)p["Region"] == region));
                Reply(context, 200, Encoding.UTF8.GetBytes(new JArray(roms).ToString()));
                return;
            }
            string file = Path.Combine(Folder, Path.GetFileName(Uri.UnescapeDataString(path)));
            if (!path.StartsWith("/firmware/") || !File.Exists(file))
            {
                Reply(context, 404, new byte[0]);
                return;
            }
            using (var package = File.OpenRead(file))
            {
                context.Response.ContentLength64 = package.Length;
                package.CopyTo(context.Response.OutputStream);
            }
            context.Response.Close();
        }

        private IEnumerable<JObject> Roms()
        {
            foreach (string file in Directory.GetFiles(Folder, "*.zip").OrderBy(p => p))
            {
                string[] name = Path.GetFileNameWithoutExtension(file).Split('_');
                if (name.Length != 3)
                    continue;
                List<string> entries;
                using (var zip = ZipFile.OpenRead(file))
                    entries = zip.Entries.Select(e => e.Name).ToList();
                yield return new JObject
                {
                    ["Model"] = name[0], ["Region"] = name[1], ["PDA"] = name[2],
                    ["CSC"] = Version(entries, "CSC_") ?? name[2], ["ModemCP"] = Version(entries, "CP_") ?? name[2],
                    ["BuildTime"] = File.GetLastWriteTime(file)
                };
            }
        }

        /// <summary>The version in the name of the package's "&lt;part&gt;&lt;version&gt;.tar.md5" entry.</summary>
        private static string Version(List<string> entries, string part) => entries
            .Where(e => e.StartsWith(part) && e.EndsWith(".tar.md5"))
            .Select(e => e.Substring(part.Length, e.Length - part.Length - ".tar.md5".Length))
            .FirstOrDefault();

        private static void Reply(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: FirmwareCatalogueStandIn <folder of packages> [port]");
                return;
            }
            using (var server = new CatalogueServer(Path.GetFullPath(args[0]), args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                Console.WriteLine($"firmware catalogue stand-in on {server.BaseAddress} for {server.Folder} (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
