using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using calriVio.Service.WhatsApp.Backup;
using calriVio.Service.WhatsApp.Merge;
using CommonServiceLocator;
using Core.AndroidConnect.New;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Recover.Service;
using PartitionScan.Model.PartitionData;
using PartitionScan.Model.Recover;
using PartitionScan.Utilities;
using Project.AndroidData.Connect;
using Prism.Events;
using Prism.Unity;
using Project.Enums.Data;
using Project.Tests.Android;
using Project.Tests.CoreLibs;
using Project.Tests.Databases;
using Service.Android.Device;
using Xunit;

namespace Project.Tests.Recover
{
    /// <summary>
    /// The recover module's jobs through the parts its pages join: the module's AndroidDataService over the
    /// phone stand-in (quick and deep), PartitionScan on a FAT image (memory card), the WhatsApp backup and
    /// reader (WhatsApp). The pages themselves are WPF view models and do not load under Mono.
    /// </summary>
    [Collection("PhoneStandIn")]
    public class RecoverTests
    {
        /// <summary>The data models reach the event aggregator through the service locator, as the program sets it.</summary>
        static RecoverTests()
        {
            var container = new UnityContainerExtension();
            container.RegisterInstance(typeof(IEventAggregator), new EventAggregator());
            var locator = new UnityServiceLocator(container.Instance);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        static void Attach(PhoneStandIn phone) => DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>
        {
            [PhoneStandIn.Serial] = new AdbDevice { SerialNumber = PhoneStandIn.Serial, IP = phone.HttpAddress }
        };

        /// <summary>The category the quick recovery page creates for a checked "Contact".</summary>
        static DataCategoryBase ScanContacts(bool deep)
        {
            var category = new DataCategoryBase(DataCategory.Contact);
            new AndroidDataService(PhoneStandIn.Serial).QueryData(category, deep);
            return category;
        }

        [Fact]
        public void QuickRecovery_ListsThePhonesContactsUnderThePagesCategoryAndHandsOnTheChosenOnes()
        {
            using (var phone = new PhoneStandIn())
            {
                Attach(phone);
                var category = ScanContacts(false);

                var contacts = category.Child.Cast<DataContact>().ToList();
                Assert.Equal(new[] { "Ann Lee", "Bob Stone" }, contacts.Select(c => c.NickName));
                Assert.Equal("+15550002", contacts[1].PhoneNumber.Single().Value);
                contacts[0].IsChecked = true;
                Assert.Equal(new object[] { contacts[0].OriginalData }, category.GetSelectedItem(false));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DeepRecovery_RootedPhoneHasItsDatabasesTakenBeforeTheScanAndAnUnrootedOneIsScannedQuickly(bool rooted)
        {
            using (var phone = new PhoneStandIn())
            {
                Attach(phone);
                if (rooted)
                    File.AppendAllText(Path.Combine(phone.Device, "props.txt"), "ro.standin.root=1\n");
                phone.Write("root/data/data/com.android.providers.contacts/databases/contacts2.db", new byte[] { 1, 2, 3 });
                string backups = Path.Combine(Path.GetTempPath(), "AndroidDB");
                var before = Directory.Exists(backups) ? Directory.GetDirectories(backups) : new string[0];

                // As the root check page and the scan page join them: the scan reads deleted data only when rooted.
                bool isRoot = AndroidDeviceTool.Instance.CheckIsRoot(PhoneStandIn.Serial);
                var category = ScanContacts(isRoot);

                Assert.Equal(rooted, isRoot);
                Assert.Equal(2, category.Child.Count);
                var taken = (Directory.Exists(backups) ? Directory.GetDirectories(backups) : new string[0]).Except(before).ToList();
                Assert.Equal(rooted, taken.Any(d => File.Exists(Path.Combine(d, "contacts2.db"))));
                taken.ForEach(d => Directory.Delete(d, true));
            }
        }

        [Fact]
        public void NoDevice_TheScanFindsNothingAndTheCategoryStaysEmpty()
        {
            DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>();
            var category = new DataCategoryBase(DataCategory.Contact);

            new AndroidDataService(PhoneStandIn.Serial).QueryData(category);
            Assert.Empty(category.Child);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SDCardRecovery_RecoversTheChosenDeletedFileOrNothingIntoAnUnwritableFolder(bool unwritable)
        {
            var data = Enumerable.Range(0, 700).Select(i => (byte)(i * 7)).ToArray();
            var image = PartitionScanTests.MakeFat32Image(new byte[600], data);
            // The card page makes the scanner, the data page scans for deleted files, the transfer page
            // recovers the chosen items under one root into the chosen folder.
            var partition = PartitionTool.Instance.CreatePartitionClass(image);
            FileItem scanned = null;
            RecoverResult result = null;
            partition.ScanFinished += p => scanned = p;
            partition.RecoveryFinished += p => result = p;
            Assert.True(partition.Open(image));
            partition.ScanPartition(false);   // the page passes !isScanDeletedData
            var root = new FileItem { IsRoot = true };
            root.Child.Add(scanned.Child.Single(p => p.IsDeleted));
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "file.txt"), "");
            var folder = unwritable ? Path.Combine(dir, "file.txt", "out") : Path.Combine(dir, "out");

            partition.Recover(root, folder);

            Assert.Equal(unwritable ? RecoverResultType.DiskLost : RecoverResultType.Finish, result.resultType);
            Assert.Equal(unwritable ? 0 : 1, result.successCount);
            Assert.Equal(unwritable ? new string[0] : new[] { "00000000.txt" }, Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(Path.GetFileName).Where(n => n != "file.txt"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WhatsAppRecovery_ChatsAreTakenFromThePhoneAndRead_NoPhoneGivesNoBackup(bool connected)
        {
            using (var phone = new PhoneStandIn())
            {
                var db = TestDb.AndroidMsgstore("hello");
                phone.Write("root/data/data/com.fwhatsapp/databases/msgstore.db", File.ReadAllBytes(db));
                string address = connected ? phone.HttpAddress : "127.0.0.1:9";

                // As the WhatsApp data page joins them: back up into a cache folder, then read the backup
                // with the reader the Google service's GetAndroidWhatsAppData wraps.
                string path = null;
                bool? ok = null;
                var backup = new BackupAndroid(address, Path.Combine(phone.Root, "wa"));
                backup.CompleteEvent += (success, folder) => { ok = success; path = folder; };
                backup.Backup();

                Assert.Equal(connected, ok);
                if (!connected)
                    return;
                var chat = Assert.Single(new FromAndroid(path).GetWAChats());
                Assert.Equal("4915@s.whatsapp.net", chat.ChatAccount);
                Assert.Equal(new[] { "hello" }, chat.Messages.Select(m => m.Text));
            }
        }
    }
}
