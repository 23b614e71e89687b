using FirmwareCatalogueStandIn;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;

namespace Project.Tests.Samsung
{
    /// <summary>
    /// The firmware catalogue stand-in (stubs/FirmwareCatalogueStandIn) on a folder of its own, with what only the
    /// tests need: CutShort package downloads are broken off halfway. While it runs, SamsungRomServer points the
    /// service and the samloader stand-in at it, and the test folder (cmd.exe, samloader.exe, adb.exe) leads PATH
    /// (Android.PhoneStandIn.ToolsOnPath).
    /// </summary>
    sealed class FirmwareCatalogue : CatalogueServer, IDisposable
    {
        public int CutShort, FirmwareRequests;

        public FirmwareCatalogue() : base(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "roms-" + Guid.NewGuid().ToString("N"))).FullName)
        {
            Core.Samsung.Service.DowngradeService.ServerAddress = BaseAddress;
            Environment.SetEnvironmentVariable("SamsungRomServer", BaseAddress);
            Android.PhoneStandIn.ToolsOnPath();
        }

        protected override void Answer(HttpListenerContext context)
        {
            if (!context.Request.Url.AbsolutePath.StartsWith("/firmware/"))
            {
                base.Answer(context);
                return;
            }
            Interlocked.Increment(ref FirmwareRequests);
            if (CutShort == 0)
            {
                base.Answer(context);
                return;
            }
            CutShort--;
            var bytes = File.ReadAllBytes(Path.Combine(Folder, Path.GetFileName(context.Request.Url.AbsolutePath)));
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length / 2);
            context.Response.Abort();
        }

        /// <summary>Puts a firmware package (AP, BL, CP, CSC and HOME_CSC files) in the folder.</summary>
        public void Add(string model, string region, string pda)
        {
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
        }

        public new void Dispose()
        {
            base.Dispose();
            Core.Samsung.Service.DowngradeService.ServerAddress = null;
            Environment.SetEnvironmentVariable("SamsungRomServer", null);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
