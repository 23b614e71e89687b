using Core.AndroidConnect.New;
using Core.AndroidSupport.AndroidSocket.MutilConnect;
using Project.AndroidData.Connect;
using Project.Tests.Android;
using Service.Android.Device;
using Service.Clean;
using Service.Clean.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Project.Tests.CleanFeedBack
{
    /// <summary>
    /// The clean module's job as its pages join it (the pages themselves are WPF and do not load here): the
    /// connected phone is taken from the tracked devices, IClean scans its junk and installer files by category
    /// with their sizes, the chosen category is cleaned item by item, and the phone's storage is read again; its
    /// running apps are listed through cmd.exe and adb and stopped one by one.
    /// </summary>
    [Collection("PhoneStandIn")]
    public class CleanTests
    {
        private static IClean Connect(PhoneStandIn phone)
        {
            DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>
            {
                [PhoneStandIn.Serial] = new AdbDevice
                {
                    SerialNumber = PhoneStandIn.Serial, IP = phone.HttpAddress,
                    CleanSocketIP = "127.0.0.1:" + SocketFactory.getInstance().GetCleanWebSocket(PhoneStandIn.Serial)
                }
            };
            IClean clean = new CleanService();
            clean.InitCleanService(AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(PhoneStandIn.Serial));
            return clean;
        }

        private static List<CacheModel> ScanJunk(IClean clean)
        {
            var found = new List<CacheModel>();
            using (var done = new ManualResetEventSlim())
            {
                clean.CleanCacheFilesEvent += found.Add;
                clean.CleanCacheFilesCompleteEvent += done.Set;
                clean.ScanCacheFiles(new[] { "tmp", "log", "bak" });
                Assert.True(done.Wait(10000));
            }
            return found;
        }

        private static long Available() =>
            DeviceConnection._adbDevices[PhoneStandIn.Serial].DeviceInfo.storageDataList.Single().available;

        [Fact]
        public void ChosenCategoryIsCleanedAndTheFreedSpaceShowsInTheStorage()
        {
            using (var phone = new PhoneStandIn())
            {
                phone.Write("sdcard/Download/game.apk", new byte[4000]);
                var clean = Connect(phone);

                var junk = ScanJunk(clean);
                var apks = clean.ScanApkFiles();
                Assert.Equal(new long[] { 1500, 200 }, junk.Select(j => j.Size));
                Assert.Equal(("game.apk", 4000L), (Assert.Single(apks).FileName, apks[0].FileSize));

                Assert.True(Service.Android.Connection.AndroidConnect.Instance.RefreshStorage(PhoneStandIn.Serial));
                long before = Available();
                long freed = junk.Where(j => clean.CleanCacheFile(j.Path)).Sum(j => j.Size);
                Assert.True(Service.Android.Connection.AndroidConnect.Instance.RefreshStorage(PhoneStandIn.Serial));

                Assert.Equal(1700, freed);
                Assert.Equal(before + freed, Available());
                Assert.True(File.Exists(Path.Combine(phone.Sdcard, "Download/game.apk")));
                Assert.Empty(ScanJunk(clean));
            }
        }

        [Fact]
        public void RunningAppsAreListedAndOneIsStopped()
        {
            using (var phone = new PhoneStandIn())
            {
                phone.Write("processes.txt", "com.whatsapp 20480\ncom.whatsapp:push 1024\ncom.example.game 4096\n");
                var clean = Connect(phone);
                var running = new List<RuningAppModel>();
                clean.CleanRuningAppEvent += running.Add;

                clean.ScanProcess();
                Assert.Equal(new[] { ("com.whatsapp", 20480L * 1024), ("com.whatsapp:push", 1024L * 1024), ("com.example.game", 4096L * 1024) },
                    running.Select(a => (a.PackageName, a.MemorySize)));
                Assert.True(clean.CleanRuningApp("com.whatsapp"));
                running.Clear();
                clean.ScanProcess();

                Assert.Equal(new[] { "com.example.game" }, running.Select(a => a.PackageName));
            }
        }

        [Fact]
        public void UnpluggedPhoneEndsTheScanEmptyAndCleansNothing()
        {
            using (var phone = new PhoneStandIn())
            {
                var clean = Connect(phone);
                Directory.Delete(phone.Device, true);

                Assert.Empty(ScanJunk(clean));
                Assert.False(clean.CleanCacheFile("/sdcard/Download/trace.log"));
                Assert.False(AndroidDeviceTool.Instance.IsDeviceAvailable(PhoneStandIn.Serial));
            }
        }
    }
}
