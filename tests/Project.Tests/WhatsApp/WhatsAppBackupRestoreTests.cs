using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using calriVio.Service.WhatsApp.Backup;
using calriVio.Service.WhatsApp.Restore;
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using Newtonsoft.Json;
using Project.DB.WhatsApp.AndroidEntity;
using Project.DB.WhatsApp.Model;
using Project.Tests.Android;
using Project.Tests.Databases;
using Xunit;

namespace Project.Tests.WhatsApp
{
    [Collection("PhoneStandIn")]
    public class WhatsAppBackupRestoreTests
    {
        [Fact]
        public void BackupTakenFromThePhoneIsRestoredToIt()
        {
            using (var phone = new PhoneStandIn())
            {
                var backup = Path.Combine(phone.Root, "backup");
                var photo = Encoding.ASCII.GetBytes("jpeg bytes");
                phone.Write("sdcard/WhatsApp/Media/WhatsApp Images/IMG-1.jpg", photo);
                var db = TestDb.Create(typeof(messages));
                TestDb.Insert(db, "messages", new { _id = 1, key_remote_jid = "4915@s.whatsapp.net", key_from_me = 1, key_id = "k1", data = "hello", timestamp = 1000, media_wa_type = 0 });
                TestDb.Insert(db, "messages", new { _id = 2, key_remote_jid = "4915@s.whatsapp.net", key_from_me = 0, key_id = "k2", timestamp = 2000, media_wa_type = 1,
                    thumb_image = JavaStream.MediaData("Media/WhatsApp Images/IMG-1.jpg", "job-1", photo.Length) });
                var phoneDb = Path.Combine(phone.Device, "root", "data", "data", "com.fwhatsapp", "databases", "msgstore.db");
                phone.Write("root/data/data/com.fwhatsapp/databases/msgstore.db", File.ReadAllBytes(db));

                bool? completed = null;
                var backupJob = new BackupAndroid(phone.HttpAddress, backup);
                backupJob.CompleteEvent += (ok, path) => completed = ok;
                backupJob.Backup();

                Assert.True(completed);
                Assert.Equal(photo, File.ReadAllBytes(Path.Combine(backup, "Media", "WhatsApp Images", "IMG-1.jpg")));
                var media = Assert.Single(JsonConvert.DeserializeObject<List<MediaData>>(File.ReadAllText(Path.Combine(backup, "media.json"))));
                Assert.Equal("/storage/emulated/0/WhatsApp/Media/WhatsApp Images/IMG-1.jpg", media.androidToAndroidPath);
                Assert.Equal(new[] { 2L, photo.Length }, new[] { media._id, media.fileSize });

                File.Delete(phoneDb);
                Directory.Delete(Path.Combine(phone.Sdcard, "WhatsApp"), true);
                var restore = new RestoreAndroid(phone.HttpAddress, PhoneStandIn.Serial, backup,
                    new List<WAMedia> { new WAMedia { MediaLocalPath = "Media/WhatsApp Images/IMG-1.jpg", MediaName = "IMG-1.jpg" } });
                Assert.True(restore.Restore());

                Assert.Equal(File.ReadAllBytes(Path.Combine(backup, "msgstore.db")), File.ReadAllBytes(phoneDb));
                Assert.Equal(photo, File.ReadAllBytes(Path.Combine(phone.Sdcard, "WhatsApp", "Media", "WhatsApp Images", "IMG-1.jpg")));
            }
        }

        [Fact]
        public void RestoreWithoutABackedUpDatabaseFails()
        {
            var empty = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            Assert.False(new RestoreAndroid("127.0.0.1:9", "serial-1", empty, null).Restore());
        }
    }
}
