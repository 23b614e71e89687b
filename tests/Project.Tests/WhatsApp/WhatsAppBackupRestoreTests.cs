using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using calriVio.Service.WhatsApp.Backup;
using calriVio.Service.WhatsApp.Restore;
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using Newtonsoft.Json;
using Project.DB.WhatsApp.AndroidEntity;
using Project.DB.WhatsApp.Model;
using Project.Tests.Databases;
using Xunit;

namespace Project.Tests.WhatsApp
{
    public class WhatsAppBackupRestoreTests
    {
        /// <summary>
        /// Stands in for the phone agent's chat-app endpoints (the stand-in in stubs/PhoneAgent has none),
        /// on 127.0.0.1: serves files of a phone folder and stores uploads under its "uploads" folder.
        /// </summary>
        private sealed class PhoneStandIn : IDisposable
        {
            private readonly HttpListener _http = new HttpListener();
            private readonly string _dir;
            public string Address { get; }

            public PhoneStandIn(string dir)
            {
                _dir = dir;
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                _http.Prefixes.Add("http://" + Address + "/");
                _http.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private string Local(string devicePath) =>
                Path.Combine(_dir, "sdcard", devicePath.Replace("/storage/emulated/0/", ""));

            private void Serve()
            {
                while (_http.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = _http.GetContext(); } catch (Exception) { return; }
                    var request = ctx.Request;
                    var body = new MemoryStream();
                    request.InputStream.CopyTo(body);
                    byte[] answer = null;
                    if (request.Url.AbsolutePath == "/whatsappbackup")
                        answer = File.ReadAllBytes(Path.Combine(_dir, request.QueryString["path"].TrimStart('/')));
                    else if (request.Url.AbsolutePath == "/checkexistmedialist")
                        answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(JsonConvert.DeserializeObject<List<string>>(Encoding.UTF8.GetString(body.ToArray())).Where(p => File.Exists(Local(p)))));
                    else if (request.QueryString["category"] == "download")
                        answer = File.ReadAllBytes(Local(Uri.UnescapeDataString(request.RawUrl.Substring(1, request.RawUrl.IndexOf('?') - 1).Replace('+', ' '))));
                    else if (request.Url.AbsolutePath == "/restore/file")
                    {
                        var data = body.ToArray();
                        var text = Encoding.GetEncoding("ISO-8859-1").GetString(data);
                        int start = text.IndexOf("\r\n\r\n") + 4;
                        var target = Path.Combine(_dir, "uploads", Uri.UnescapeDataString(request.Headers["path"].Replace('+', ' ')));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        File.WriteAllBytes(target, data.Skip(start).Take(text.LastIndexOf("\r\n--") - start).ToArray());
                        answer = Encoding.UTF8.GetBytes("success");
                    }
                    ctx.Response.StatusCode = answer == null ? 404 : 200;
                    if (answer != null)
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
            }

            public void Dispose() => _http.Close();
        }

        [Fact]
        public void BackupTakenFromThePhoneIsRestoredToIt()
        {
            var phone = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
            var backup = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
            var photo = Encoding.ASCII.GetBytes("jpeg bytes");
            var photoPath = Path.Combine(phone, "sdcard", "WhatsApp", "Media", "WhatsApp Images", "IMG-1.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(photoPath));
            File.WriteAllBytes(photoPath, photo);
            var db = TestDb.Create(typeof(messages));
            TestDb.Insert(db, "messages", new { _id = 1, key_remote_jid = "4915@s.whatsapp.net", key_from_me = 1, key_id = "k1", data = "hello", timestamp = 1000, media_wa_type = 0 });
            TestDb.Insert(db, "messages", new { _id = 2, key_remote_jid = "4915@s.whatsapp.net", key_from_me = 0, key_id = "k2", timestamp = 2000, media_wa_type = 1,
                thumb_image = JavaStream.MediaData("Media/WhatsApp Images/IMG-1.jpg", "job-1", photo.Length) });
            Directory.CreateDirectory(Path.Combine(phone, "databases"));
            File.Copy(db, Path.Combine(phone, "databases", "msgstore.db"));

            using (var stand = new PhoneStandIn(phone))
            {
                bool? completed = null;
                var backupJob = new BackupAndroid(stand.Address, backup);
                backupJob.CompleteEvent += (ok, path) => completed = ok;
                backupJob.Backup();

                Assert.True(completed);
                Assert.Equal(photo, File.ReadAllBytes(Path.Combine(backup, "Media", "WhatsApp Images", "IMG-1.jpg")));
                var media = Assert.Single(JsonConvert.DeserializeObject<List<MediaData>>(File.ReadAllText(Path.Combine(backup, "media.json"))));
                Assert.Equal("/storage/emulated/0/WhatsApp/Media/WhatsApp Images/IMG-1.jpg", media.androidToAndroidPath);
                Assert.Equal(new[] { 2L, photo.Length }, new[] { media._id, media.fileSize });

                var restore = new RestoreAndroid(stand.Address, "serial-1", backup,
                    new List<WAMedia> { new WAMedia { MediaLocalPath = "Media/WhatsApp Images/IMG-1.jpg", MediaName = "IMG-1.jpg" } });
                Assert.True(restore.Restore());
            }

            Assert.Equal(File.ReadAllBytes(Path.Combine(backup, "msgstore.db")),
                File.ReadAllBytes(Path.Combine(phone, "uploads", "data", "data", "com.fwhatsapp", "databases", "msgstore.db")));
            Assert.Equal(photo, File.ReadAllBytes(Path.Combine(phone, "uploads", "WhatsApp", "Media", "WhatsApp Images", "IMG-1.jpg")));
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
