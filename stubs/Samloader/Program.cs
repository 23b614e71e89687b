// Stands in for samloader.exe, the outside program that looks up, downloads and decrypts Samsung firmware.
// It asks the firmware catalogue named by "SamsungRomServer" (environment variable, else this program's
// appSettings) instead of the vendor's servers:
//   -m <model> -r <region> checkupdate                      prints the newest "PDA/CSC/CP/PDA" of <server>/roms
//   -m <model> -r <region> download -v <version> -O <dir>   fetches <server>/firmware/<model>_<region>_<PDA>.zip
//                                                           into <dir>/<same>.zip.enc4, printing "downloading <name>"
//                                                           and "<done>/<total>" lines
//   -m <model> -r <region> decrypt -v <version> -V <n> -i <file> -o <file>
// The catalogue keeps its packages unencrypted, so decrypt writes the package out unchanged.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;

namespace SamloaderStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            string command = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("-") && i + 1 < args.Length)
                    options[args[i]] = args[++i];
                else
                    command = args[i];
            }
            options.TryGetValue("-m", out var model);
            options.TryGetValue("-r", out var region);
            string server = (Environment.GetEnvironmentVariable("SamsungRomServer") ?? ConfigurationManager.AppSettings["SamsungRomServer"])?.TrimEnd('/');
            try
            {
                switch (command)
                {
                    case "checkupdate":
                        return CheckUpdate(server, model, region);
                    case "download":
                        return Download(server, model, region, options["-v"], options["-O"]);
                    case "decrypt":
                        File.Copy(options["-i"], options["-o"], true);
                        return 0;
                    default:
                        Console.Error.WriteLine("usage: samloader -m <model> -r <region> checkupdate|download|decrypt ...");
                        return 2;
                }
            }
            catch (Exception e) when (e is WebException || e is IOException || e is KeyNotFoundException || e is UriFormatException)
            {
                Console.Error.WriteLine($"samloader: {command} failed: {e.Message}");
                return 1;
            }
        }

        private static int CheckUpdate(string server, string model, string region)
        {
            var json = new WebClient().DownloadString($"{server}/roms?model={Uri.EscapeDataString(model)}&region={Uri.EscapeDataString(region ?? "")}");
            var newest = JArray.Parse(json).OrderByDescending(p => (DateTime?)p["BuildTime"]).FirstOrDefault();
            if (newest == null)
            {
                Console.Error.WriteLine($"samloader: no firmware for {model}/{region}");
                return 1;
            }
            Console.WriteLine($"{newest["PDA"]}/{newest["CSC"]}/{newest["ModemCP"]}/{newest["PDA"]}");
            return 0;
        }

        private static int Download(string server, string model, string region, string version, string folder)
        {
            string name = $"{model}_{region}_{version.Split('/')[0]}.zip";
            var request = WebRequest.Create($"{server}/firmware/{Uri.EscapeDataString(name)}");
            using (var response = request.GetResponse())
            using (var input = response.GetResponseStream())
            {
                long total = response.ContentLength, done = 0;
                Console.WriteLine("downloading " + name + ".enc4");
                using (var output = File.Create(Path.Combine(folder, name + ".enc4")))
                {
                    var buffer = new byte[256 * 1024];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        Console.WriteLine($"{done}/{total}");
                    }
                }
                if (total >= 0 && done < total)
                    throw new IOException($"download cut short at {done} of {total} bytes");
            }
            return 0;
        }
    }
}
