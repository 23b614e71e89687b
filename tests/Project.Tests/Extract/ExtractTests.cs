using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using calriVio.Service.WhatsApp.Merge;
using CommonServiceLocator;
using Core.AndroidConnect.New;
using Core.Google.Data.Model.contact;
using Core.Google.Data.Model.calendar;
using Module.Extract.Model.Google;
using Module.Extract.Service;
using Module.Extract.ViewModel.DialogWindow;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using Project.AndroidData.Connect;
using Project.Enums.Data;
using Project.Tests.Android;
using Project.Tests.Databases;
using Project.Tests.Google;
using Resource.Utilities;
using Service.Export.ExportService;
using Service.Export.ExportService.Android;
using Service.Google;
using Service.Google.Enums;
using Service.Google.Model;
using Service.Google.Service;
using Service.WhatsAppGoogleBackupDecrypt;
using Utilities.AppTool;
using Utilities.Config;
using Xunit;

namespace Project.Tests.Extract
{
    /// <summary>
    /// The Extract module's jobs through the services its pages call (the pages themselves need WPF):
    /// SIM contacts, the Google account's data, a WhatsApp backup from Drive, with their error paths.
    /// </summary>
    [Collection("PhoneStandIn")]
    public class ExtractTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "extract-" + Guid.NewGuid().ToString("N"));

        public ExtractTests()
        {
            Directory.CreateDirectory(_dir);
            // ConfigTool finds its folders by WMI, which Mono lacks: an empty one answers the defaults.
            var instance = typeof(ConfigTool).GetField("_configTool", BindingFlags.NonPublic | BindingFlags.Static);
            if (instance.GetValue(null) == null)
            {
                var config = FormatterServices.GetUninitializedObject(typeof(ConfigTool));
                typeof(ConfigTool).GetField("_settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(config, new Dictionary<string, object>());
                instance.SetValue(null, config);
            }
            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CDataSetKey, CSecondNodeKey.CDefaultExportPath, _dir, false);
            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.Settings, CSecondNodeKey.VCard, "vcf", false);
            ExportBase.BeginTransmission();
            // The services the module registers, resolved the way the program resolves them.
            var container = new UnityContainerExtension();
            container.RegisterInstance(typeof(IEventAggregator), new EventAggregator());
            container.RegisterInstance(typeof(IWhatsAppGoogleBackupDecrypt), new WhatsAppGoogleBackupDecryptClient());
            var locator = new UnityServiceLocator(container.Instance);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void SimContacts_AreReadFromThePhoneAndExportedAsContacts()
        {
            using (var phone = new PhoneStandIn())
            {
                phone.Write("simcontacts.json", "[{\"name\":\"Sim One\",\"phones\":[\"+15551111\"]},{\"name\":\"Sim Two\",\"phones\":[\"+15552222\"]}]");
                DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>
                {
                    [PhoneStandIn.Serial] = new AdbDevice { SerialNumber = PhoneStandIn.Serial, IP = phone.HttpAddress }
                };

                var contacts = new SIMDataService().QueryContact(PhoneStandIn.Serial);
                contacts.ForEach(p => p.IsChecked = true);
                var export = new ExportToPCService(PhoneStandIn.Serial, new Dictionary<DataCategory, List<object>>
                {
                    [DataCategory.SIM_卡_PC] = contacts.SelectMany(p => p.GetSelectedItem(false)).ToList()
                });
                bool? finished = null;
                export.ExportFinishedEvent += p => finished = p;
                export.StartExport();

                Assert.Equal(new[] { "Sim One", "Sim Two" }, contacts.Select(p => p.NickName));
                Assert.True(finished);
                var written = string.Join("\n", Directory.GetFiles(_dir, "*", SearchOption.AllDirectories).Select(File.ReadAllText));
                Assert.Contains("+15551111", written);
                Assert.Contains("Sim Two", written);
            }
        }

        [Fact]
        public void SimContacts_WithNoPhoneConnected_AreNone()
        {
            DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>();

            Assert.Empty(new SIMDataService().QueryContact(PhoneStandIn.Serial));
        }

        private static GoogleStandIn.GoogleStandInServer GoogleAccount()
        {
            // The language tool builds WPF types, which Mono lacks; an empty one answers the default language.
            var language = typeof(LanguageSwitchTool).GetField("switchTool", BindingFlags.NonPublic | BindingFlags.Static);
            if (language.GetValue(null) == null)
                language.SetValue(null, FormatterServices.GetUninitializedObject(typeof(LanguageSwitchTool)));
            var server = new GoogleStandIn.GoogleStandInServer();
            Core.Google.GoogleServer.BaseAddress = server.BaseAddress;
            server.UserInfo["id"] = "1";
            server.UserInfo["email"] = GoogleTests.Email;
            server.UserInfo["name"] = "Tester";
            server.Lists["people.googleapis.com/v1/people/me/connections"] = ("connections", new List<object>
            {
                new { names = new[] { new { displayName = "Ann Lee", givenName = "Ann" } }, phoneNumbers = new[] { new { value = "+100", type = "mobile" } } }
            });
            server.Lists["content.googleapis.com/calendar/v3/users/me/calendarList"] = ("items", new List<object> { new { id = "primary", summary = "Ann" } });
            server.Lists["content.googleapis.com/calendar/v3/calendars/primary/events"] = ("items", new List<object>
            {
                new { summary = "Dentist", created = "2024-04-01T10:00:00Z", end = new { dateTime = "2024-05-01T11:00:00Z" } }
            });
            return server;
        }

        /// <summary>
        /// The cloud page asks for the account's contacts and calendars under its own names for
        /// them (Contact, Calendar); the export of the chosen ones builds WPF types and runs on
        /// Windows only.
        /// </summary>
        [Fact]
        public void GoogleAccount_ContactsAndCalendarAreListedUnderThePagesNames()
        {
            using (var server = GoogleAccount())
            {
                Assert.NotNull(GoogleTests.SignIn(GoogleTests.Email).Result);
                IGoogle google = new GoolgeRestoreServer();

                var contacts = google.GetGoogleData<GoogleContactData>(GoogleDataTypeEnum.Contact, GoogleTests.Email, null, "");
                var calendars = google.GetGoogleData<GoogleCalendarEntity>(GoogleDataTypeEnum.Calendar, GoogleTests.Email, null, "");

                Assert.Equal("+100", contacts.Single().feed.entry.Single().phoneNumber.Single().phoneNumber);
                Assert.Equal("Dentist", calendars.Single().GoogleCalendarEvent.items.Single().summary);
            }
        }

        /// <summary>
        /// The WhatsApp backup in Drive as the pages join the job: the sign-in lists the account's backups through
        /// WhatsAppCloud.exe beside the program (its stand-in, against the Google stand-in), the list's item
        /// downloads the backup, Service.WhatsAppGoogleBackupDecrypt decrypts it with its key, and the chats are read with the reader that
        /// GetGoogleWhatsAppData wraps.
        /// </summary>
        [Fact]
        public void WhatsAppBackup_FromDrive_IsListedDownloadedDecryptedAndRead()
        {
            var keyFile = Enumerable.Range(0, 158).Select(p => (byte)p).ToArray();
            // A message stored after "hello" but sent before it is read first.
            var msgstore = TestDb.AndroidMsgstore("hello");
            TestDb.Insert(msgstore, "messages", new { _id = 2, key_remote_jid = "4915@s.whatsapp.net", key_from_me = 1, key_id = "k0", data = "earlier", timestamp = 500, received_timestamp = 500, receipt_server_timestamp = -1, media_wa_type = 0 });
            using (var server = WhatsAppBackupInDrive())
            {
                server.DriveFiles.Add(new GoogleStandIn.DriveFile { Id = "wa1", Name = "com.whatsapp/15550001/files/Databases/msgstore.db.crypt12", Content = WhatsAppBackupTests.MakeCrypt12(keyFile.Skip(126).ToArray(), File.ReadAllBytes(msgstore)) });
                server.DriveFiles.Add(new GoogleStandIn.DriveFile { Id = "wa2", Name = "com.whatsapp/15550001/metadata.json", Content = Encoding.UTF8.GetBytes("{\"version\":\"2.24.1\",\"Messages\":\"1\"}") });
                IGoogle google = new GoolgeRestoreServer();
                var listed = new TaskCompletionSource<List<InfoModel>>();
                google.WhatsappBackupResultEvent += p => listed.TrySetResult(p);
                google.WhatsappBackupErrorEvent += (code, message) => listed.TrySetException(new Exception(code.ToString()));

                google.WhatsAppBackupLogin(GoogleTests.Email, "secret");
                Assert.True(listed.Task.Wait(TimeSpan.FromSeconds(30)));
                var info = Assert.Single(listed.Task.Result);
                Assert.Equal(new[] { "15550001", "2.24.1", "1" }, new[] { info.name, info.version, info.Messages });
                var item = new GoogleBackupItem(new WhatsAppGoogleBackupClient(), new WhatsAppAccount { Email = GoogleTests.Email, Password = "secret", PhoneNumber = info.name }, p => { }, p => { }) { InfoModel = info };
                Assert.True(item.Download());
                Assert.True(SpinWait.SpinUntil(() => item.IsDownloaded, TimeSpan.FromSeconds(30)));
                // The key dialog (GoogleRestorePasswordViewModel.Unlock) and GetGoogleWhatsAppData decrypt the backup, but
                // the one is a WPF view model and the other builds WPF chat models: their steps are taken as they take
                // them, the key beside the backup's folder and its database decrypted by the registered Service.WhatsAppGoogleBackupDecrypt client.
                string key = Path.Combine(Path.GetDirectoryName(info.BackupPath), "key"), databases = Path.Combine(info.BackupPath, "files", "Databases");
                File.WriteAllBytes(key, keyFile);
                Assert.True(info.Decrypted);
                Assert.True(ServiceLocator.Current.GetInstance<IWhatsAppGoogleBackupDecrypt>().Decrypt(key, Path.Combine(databases, "msgstore.db.crypt12"), Path.Combine(databases, "msgstore.db")));

                var chat = Assert.Single(new FromGoogleBackup(Path.Combine(info.BackupPath, "files")).GetWAChats());
                Assert.Equal("4915@s.whatsapp.net", chat.ChatAccount);
                Assert.Equal(new[] { "earlier", "hello" }, chat.Messages.Select(m => m.Text));
            }
        }

        [Fact]
        public void WhatsAppBackup_DownloadFailing_LeavesTheItemToDownload()
        {
            using (WhatsAppBackupInDrive())
            {
                var item = new GoogleBackupItem(new WhatsAppGoogleBackupClient(), new WhatsAppAccount { Email = GoogleTests.Email, Password = "wrong", PhoneNumber = "15550001" }, p => { }, p => { })
                {
                    InfoModel = new InfoModel { name = "15550001" }
                };

                Assert.True(item.Download());
                Assert.True(SpinWait.SpinUntil(() => item.IsShowDownload, TimeSpan.FromSeconds(30)));
                Assert.False(item.IsShowProgress);
                Assert.False(item.IsDownloaded);
                Assert.Null(item.InfoModel.BackupPath);
            }
        }

        /// <summary>The Google stand-in with the account's Android-client password, named to WhatsAppCloud.exe, a program of its own.</summary>
        private static GoogleStandIn.GoogleStandInServer WhatsAppBackupInDrive()
        {
            // The cache folder is found through WMI on the largest disk, which Mono lacks.
            var cache = typeof(ApplicationTool).GetField("_cachePath", BindingFlags.NonPublic | BindingFlags.Static);
            if (cache.GetValue(null) == null)
                cache.SetValue(null, Path.Combine(Path.GetTempPath(), "extract-cache"));
            var server = GoogleAccount();
            server.Passwords[GoogleTests.Email] = "secret";
            Environment.SetEnvironmentVariable("GoogleBaseAddress", server.BaseAddress);
            return server;
        }
    }
}
