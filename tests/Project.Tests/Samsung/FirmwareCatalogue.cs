using Core.Samsung.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;

namespace Project.Tests.Samsung
{
    /// <summary>
    /// The firmware catalogue stand-in on 127.0.0.1: "/roms?model=&amp;region=" lists the entries whose model or PDA
    /// is the one asked for, "/firmware/&lt;name&gt;" sends a package from its folder. CutShort responses are broken
    /// off halfway. While it runs, SamsungRomServer points the service and the samloader stand-in at it, and the
    /// test folder (cmd.exe, samloader.exe, adb.exe) leads PATH (Android.PhoneStandIn.ToolsOnPath).
    /// </summary>
    sealed class FirmwareCatalogue : IDisposable
    {
        readonly CoreLibs.LocalServer _server;
        public readonly List<RomInfo> Roms = new List<RomInfo>();
        public readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "roms-" + Guid.NewGuid().ToString("N"))).FullName;
        public int CutShort, FirmwareRequests;

        public FirmwareCatalogue()
        {
            _server = new CoreLibs.LocalServer((context, body) => Answer(context));
            Core.Samsung.Service.DowngradeService.ServerAddress = _server.Url;
            Environment.SetEnvironmentVariable("SamsungRomServer", _server.Url);
            Android.PhoneStandIn.ToolsOnPath();
        }

        string Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            if (request.Url.AbsolutePath == "/roms")
            {
                string model = request.QueryString["model"], region = request.QueryString["region"];
                return JsonConvert.SerializeObject(Roms.Where(p => (p.Model == model || p.PDA == model) && (string.IsNullOrEmpty(region) || p.Region == region)));
            }
            string file = Path.Combine(Folder, Path.GetFileName(Uri.UnescapeDataString(request.Url.AbsolutePath)));
            Interlocked.Increment(ref FirmwareRequests);
            if (!request.Url.AbsolutePath.StartsWith("/firmware/") || !File.Exists(file))
            {
                response.StatusCode = 404;
                response.Close();
                return null;
            }
            var bytes = File.ReadAllBytes(file);
            response.ContentLength64 = bytes.Length;
            if (CutShort > 0)
            {
                CutShort--;
                response.OutputStream.Write(bytes, 0, bytes.Length / 2);
                response.Abort();
                return null;
            }
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
            return null;
        }

        /// <summary>Lists a firmware and puts its package (AP, BL, CP, CSC and HOME_CSC files) in the folder.</summary>
        public RomInfo Add(string model, string region, string pda)
        {
            var rom = new RomInfo { Model = model, Region = region, PDA = pda, CSC = pda.Replace("XX", "OX"), ModemCP = pda, OSVersion = new Version(12, 0, 0, 0), BuildTime = new DateTime(2024, 1, 1), PhoneName = "Galaxy" };
            Roms.Add(rom);
            using (var zip = ZipFile.Open(Path.Combine(Folder, $"{model}_{region}_{pda}.zip"), ZipArchiveMode.Create))
            {
                var random = new Random(pda.Length);
                foreach (var part in new[] { "AP_", "BL_", "CP_", "CSC_", "HOME_CSC_" })
                {
                    var data = new byte[part == "AP_" ? 3 << 20 : 40000];
                    random.NextBytes(data);
                    using (var stream = zip.CreateEntry(part + pda + ".tar.md5").Open())
                        stream.Write(data, 0, data.Length);
                }
            }
            return rom;
        }

        public void Dispose()
        {
            _server.Dispose();
            Core.Samsung.Service.DowngradeService.ServerAddress = null;
            Environment.SetEnvironmentVariable("SamsungRomServer", null);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
