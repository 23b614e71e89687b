using Core.AndroidConnect.New;
using Core.AndroidConnect.New.Connnect;
using Core.AndroidConnect.New.Info;
using Core.AndroidSupport.AdbTool;
using Core.AndroidSupport.Communicate.Backup;
using Core.AndroidSupport.Communicate.Document;
using Core.AndroidSupport.Model;
using Core.AndroidSupport.MonitorDevice;
using Project.AndroidData.Connect;
using Project.AndroidData.Connect.Enums;
using Project.Enums.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Project.Tests.Android
{
    [Collection("PhoneStandIn")]
    public class AndroidDeviceTests
    {
        [Fact]
        public void PhoneIsFoundAndItsDeviceInfoRead()
        {
            using (var phone = new PhoneStandIn())
            {
                string error = "";
                var device = Assert.Single(AdbHelper.getConnectDevices("", null, ref error));
                Assert.Equal(PhoneStandIn.Serial, device.SerialNumber);
                Assert.Equal(DeviceStatus.Online, device.Status);

                var info = new ARMonitorDevice().CreateARDeviceInfo(new ARDeviceInfo { SerialNumber = device.SerialNumber, IPAddressPort = phone.HttpAddress }, DeviceConnectEnum.USB);
                Assert.Equal("SM-G973F", info.DeviceBaseData.deviceModel);
                Assert.Equal("Galaxy S10", info.DeviceName);
                Assert.Equal(1000000000 - phone.Photo.Length - 1710, Assert.Single(info.DeviceStorage).available);
            }
        }

        /// <summary>
        /// The connection as the program runs it on a phone that lacks the agent app: "adb devices", the app's check,
        /// install (the placeholder beside the program) and start, and the port forwards typed into cmd.exe; the phone
        /// ends connected with its device info and the app listed, and unplugging it disconnects it. A phone that has
        /// not allowed debugging is reported once, and nothing is installed on it.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PhoneIsConnectedThroughCmdAsTheProgramCallsIt(bool authorized)
        {
            using (var phone = new PhoneStandIn())
            using (var gone = new ManualResetEventSlim())
            {
                DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>();
                var failures = new List<ConnectErrorType>();
                var connected = new List<AdbDevice>();
                Func<ConnectErrorType, bool> failed = error => { failures.Add(error); return true; };
                Action<AdbDevice> disconnected = device => gone.Set();
                DeviceConnection.Instance.DeviceConnectFailedEvent += failed;
                DeviceConnection.Instance.DeviceConnectedEvent += connected.Add;
                DeviceConnection.Instance.DeviceDisconnectedEvent += disconnected;
                try
                {
                    if (!authorized)
                        phone.Write("state.txt", "unauthorized");
                    string serial = PhoneStandIn.Serial;
                    new ConnectService().ConnectAdbDevice("VID_04E8", "PID_6860", ref serial);

                    if (!authorized)
                    {
                        Assert.Equal(ConnectErrorType.DeviceUnauthorized, Assert.Single(failures));
                        Assert.Empty(connected);
                        Assert.DoesNotContain(DeviceConfig.packageName, File.ReadAllLines(Path.Combine(phone.Device, "packages.txt")));
                        return;
                    }
                    Assert.Empty(failures);
                    Assert.Equal("SM-G973F", Assert.Single(connected).DeviceInfo.deviceModel);
                    Assert.Contains(DeviceConfig.packageName, File.ReadAllLines(Path.Combine(phone.Device, "packages.txt")));
                    Directory.Delete(phone.Device, true);
                    Assert.True(gone.Wait(10000));
                }
                finally
                {
                    DeviceConnection.Instance.DeviceConnectFailedEvent -= failed;
                    DeviceConnection.Instance.DeviceConnectedEvent -= connected.Add;
                    DeviceConnection.Instance.DeviceDisconnectedEvent -= disconnected;
                }
            }
        }

        [Fact]
        public void ContactsMessagesAndCallLogsAreReadIntoTheDeviceModel()
        {
            using (var phone = new PhoneStandIn())
            {
                var androidData = new Core.AndroidSupport.Data.AndroidData(phone.HttpAddress);
                var categories = new List<DataCategory> { DataCategory.Contacts, DataCategory.CallLog, DataCategory.SMS };
                androidData.GetDataService(categories);
                // A refresh asks again; each list holds the phone's items once.
                var data = androidData.GetDataService(categories);

                Assert.Equal(new[] { "Ann Lee", "Bob Stone" }, data.Contact.Select(c => c.CFullName.Value));
                Assert.Equal("+15550002", data.Contact[1].CPhoneNumber.Single().Value);
                var ann = data.CallContact.Single(c => c.CcPhoneNumber == "+15550001");
                Assert.Equal(new[] { "Ann Lee", "incoming", "outgoing" }, new[] { ann.CcName }.Concat(ann.History.Select(h => h.HType)));
                Assert.Equal("", data.CallContact.Single(c => c.CcPhoneNumber == "+15559999").CcName);
                var chat = data.SmsChat.Single(c => c.CName == "Ann Lee");
                Assert.Equal(new[] { "Lunch?", "Yes, at noon" }, chat.SmsMessage.Select(m => m.MName));
                Assert.True(chat.SmsMessage[1].HasSent);
            }
        }

        [Fact]
        public void PhotoIsListedAndDownloaded()
        {
            using (var phone = new PhoneStandIn())
            {
                var document = new HttpDocument(phone.HttpAddress);
                var photo = Assert.Single(document.QueryList<HttpDocumentRoot>("/sdcard/DCIM/Camera", 0, 100).list);
                Assert.Equal(("IMG_0001.jpg", phone.Photo.Length), (photo.displayName, (int)photo.fileSize));

                string target = Path.Combine(phone.Root, "export");
                document.Export(target, photo);
                Assert.Equal(phone.Photo, File.ReadAllBytes(Path.Combine(target, "IMG_0001.jpg")));
            }
        }

        [Fact]
        public void NoDeviceGivesNoPhoneAndAdbOutputAsError()
        {
            using (var phone = new PhoneStandIn())
            {
                Directory.Delete(phone.Device, true);
                string error = "";
                Assert.Empty(AdbHelper.getConnectDevices("", null, ref error));
                Assert.StartsWith("List of devices attached", error);
            }
        }

        [Fact]
        public void DeviceGoneMidTransferLeavesNoFileAndReportsFailure()
        {
            using (var phone = new PhoneStandIn())
            {
                phone.Agent.ChunkDelayMilliseconds = 50;
                var document = new HttpDocument(phone.HttpAddress);
                var photo = document.QueryList<HttpDocumentRoot>("/sdcard/DCIM/Camera", 0, 100).list.Single();
                var results = new List<bool>();
                document.TransferProgressEvent += p => { if (Directory.Exists(phone.Device)) Directory.Delete(phone.Device, true); };
                document.SingleTransferSuccessEvent += (ok, count, total) => results.Add(ok);

                string target = Path.Combine(phone.Root, "export");
                document.Export(target, photo);

                Assert.Equal(new[] { false }, results);
                Assert.False(File.Exists(Path.Combine(target, "IMG_0001.jpg")));
            }
        }

        [Fact]
        public void AgentErrorCodeGivesNoData()
        {
            using (var phone = new PhoneStandIn())
            {
                phone.Write("errors.txt", "/backup/contact 500\n");
                Assert.Null(new HttpBackup(phone.HttpAddress).Query(DataCategory.Contacts));
                Assert.NotNull(new HttpBackup(phone.HttpAddress).Query(DataCategory.CallLog));
            }
        }
    }
}
