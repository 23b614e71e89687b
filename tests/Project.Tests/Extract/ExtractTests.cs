using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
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

        [Fact]
        public void WhatsAppBackup_DownloadFailing_LeavesTheItemToDownload()
        {
            // The cache folder is found through WMI on the largest disk, which Mono lacks.
            var cache = typeof(ApplicationTool).GetField("_cachePath", BindingFlags.NonPublic | BindingFlags.Static);
            if (cache.GetValue(null) == null)
                cache.SetValue(null, Path.Combine(Path.GetTempPath(), "extract-cache"));
            var item = new GoogleBackupItem(new WhatsAppGoogleBackupClient(), new WhatsAppAccount { Email = GoogleTests.Email, PhoneNumber = "15550001" }, p => { }, p => { })
            {
                InfoModel = new InfoModel { name = "15550001" }
            };

            Assert.False(item.Download());
            Assert.False(item.IsDownloaded);
            Assert.True(item.IsShowDownload);
            Assert.Null(item.InfoModel.BackupPath);
        }
    }
}
