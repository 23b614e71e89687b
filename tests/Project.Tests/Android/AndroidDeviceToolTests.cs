using Service.Android.Device;
using Service.Android.Device.Backup;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Project.Tests.Android
{
    [Collection("PhoneStandIn")]
    public class AndroidDeviceToolTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PhotoIsPulledOverAdbAndNothingIsLeftWhenThePhoneGoesMidTransfer(bool unplug)
        {
            using (var phone = new PhoneStandIn())
            {
                string local = Path.Combine(phone.Root, "IMG_0001.jpg");
                Environment.SetEnvironmentVariable("PHONE_STANDIN_CHUNK_DELAY", "150");
                var pull = Task.Run(() => AndroidDeviceTool.Instance.DownloadFileByADB(PhoneStandIn.Serial, "/sdcard/DCIM/Camera/IMG_0001.jpg", local, false));
                if (unplug)
                {
                    Thread.Sleep(300);
                    Directory.Delete(phone.Device, true);
                }
                bool pulled = pull.Result;
                Environment.SetEnvironmentVariable("PHONE_STANDIN_CHUNK_DELAY", null);

                Assert.Equal(!unplug, pulled);
                Assert.Equal(!unplug, File.Exists(local));
                if (pulled)
                    Assert.Equal(phone.Photo, File.ReadAllBytes(local));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RootedPhoneDatabasesAreCopiedOut(bool rooted)
        {
            using (var phone = new PhoneStandIn())
            {
                if (rooted)
                    File.AppendAllText(Path.Combine(phone.Device, "props.txt"), "ro.standin.root=1\n");
                phone.Write("root/data/data/com.android.providers.contacts/databases/contacts2.db", new byte[] { 1, 2, 3 });

                Assert.Equal(rooted, AndroidDeviceTool.Instance.CheckIsRoot(PhoneStandIn.Serial));
                string folder = new BackupTool(PhoneStandIn.Serial).GetDeviceBDStart("su");
                Assert.Equal(rooted, File.Exists(Path.Combine(folder, "contacts2.db")));
                Assert.False(Directory.Exists(Path.Combine(phone.Sdcard, ".dbbackup")));
                Directory.Delete(folder, true);
            }
        }
    }
}
