using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Utilities.AES;
using Utilities.Config;
using Utilities.Plist;
using Utilities.ZIP;
using Xunit;
using CfgAES = Utilities.EncryptAndDecrypt.AESManage;

namespace Project.Tests.Utilities
{
    public enum TestRoot { Settings, Limits }

    public enum TestSecond { UserName, Email, Count }

    /// <summary>A settings file kept by ConfigBase, stored as a binary plist like the program's settings.</summary>
    public class TestSettings : ConfigBase<TestRoot, TestSecond>
    {
        public static string Path;

        protected override string OnGetConfigPath() => Path;

        protected override Dictionary<string, object> OnLoadConfig(string path) => PlistReadWrite.readPlist(path) as Dictionary<string, object>;

        protected override Dictionary<string, object> OnCreateDefaultConfig() => new Dictionary<string, object>
        {
            { "Settings", new Dictionary<string, object> { { "UserName", "" }, { "Email", "" } } },
            { "Limits", new Dictionary<string, object> { { "Count", 3 } } },
        };
    }

    public class UtilitiesTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "utilities-tests-" + Guid.NewGuid().ToString("N"));

        public UtilitiesTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void Settings_are_written_and_read_back()
        {
            TestSettings.Path = Path.Combine(_dir, "settings");
            new TestSettings().SetValue(TestRoot.Settings, TestSecond.UserName, "anna");

            string name = null;
            for (int i = 0; i < 100 && name != "anna"; i++)
            {
                Thread.Sleep(50);
                try { name = new TestSettings().GetValue<string>(TestRoot.Settings, TestSecond.UserName); } catch (Exception) { }
            }
            Assert.Equal("anna", name);
            Assert.Equal(3, new TestSettings().GetValue<int>(TestRoot.Limits, TestSecond.Count));
        }

        [Fact]
        public void Settings_file_is_merged_with_the_defaults()
        {
            TestSettings.Path = Path.Combine(_dir, "merged");
            PlistReadWrite.writeBinary(new Dictionary<string, object>
            {
                { "Settings", new Dictionary<string, object> { { "UserName", 7 }, { "Unknown", "x" } } },
                { "Limits", "not a dictionary" },
                { "Dropped", true },
            }, TestSettings.Path);

            var settings = new TestSettings();

            Assert.Equal(7, settings.GetValue<int>(TestRoot.Settings, TestSecond.UserName)); // leaf keeps the file's value
            Assert.Equal("", settings.GetValue<string>(TestRoot.Settings, TestSecond.Email)); // missing key gets the default
            Assert.Equal(3, settings.GetValue<int>(TestRoot.Limits, TestSecond.Count));       // non-dictionary node falls back
            Assert.Null(settings.GetValue<string>(TestRoot.Settings, (TestSecond)99));
        }

        [Fact]
        public void Aes_round_trips_for_licence_and_config_values()
        {
            string stored = BaseAES.EncryptData("3");
            Assert.NotEqual("3", stored);
            Assert.Equal("3", BaseAES.DecryptData(stored));

            string order = CfgAES.AESEncrypt("mail@example.com#A-1234");
            Assert.Equal("mail@example.com#A-1234", CfgAES.AESDecrypt(order));
        }

        [Theory]
        [InlineData("")]
        [InlineData("not base64!")]
        public void Aes_decrypt_of_bad_input_gives_empty(string input)
        {
            Assert.Equal("", BaseAES.DecryptData(input));
            Assert.Equal("", CfgAES.AESDecrypt(input, false));
        }

        [Fact]
        public void Plist_is_read_into_dictionaries_and_lists()
        {
            const string xml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<!DOCTYPE plist PUBLIC ""-//Apple//DTD PLIST 1.0//EN"" ""http://www.apple.com/DTDs/PropertyList-1.0.dtd"">
<plist version=""1.0""><dict>
<key>DeviceName</key><string>Phone</string>
<key>Version</key><integer>4</integer>
<key>Paired</key><true/>
<key>Certificate</key><data>AQID</data>
<key>Apps</key><array><string>a</string><dict><key>n</key><integer>2</integer></dict></array>
</dict></plist>";
            var root = (Dictionary<string, object>)PListReadWrite.readPlist(Encoding.UTF8.GetBytes(xml));

            Assert.Equal("Phone", root["DeviceName"]);
            Assert.Equal(4, Convert.ToInt32(root["Version"]));
            Assert.Equal(true, root["Paired"]);
            Assert.Equal(new byte[] { 1, 2, 3 }, root["Certificate"]);
            var apps = (List<object>)root["Apps"];
            Assert.Equal("a", apps[0]);
            Assert.Equal(2, Convert.ToInt32(((Dictionary<string, object>)apps[1])["n"]));
        }

        [Fact]
        public void Device_data_round_trips_through_protobuf()
        {
            var device = new SELLEVEXDevice { Info = new SELLEVEXInfo { DevName = "Pixel" } };
            device.Contact.Add(new SELLEVEXContact { CFirstName = new SELLEVEXLabelValue { Value = "Anna" } });
            var chat = new IMBSMSChat { CName = "Bob" };
            chat.SmsMessage.Add(new IMBSMSChat.Types.Message { MName = "hi" });
            device.SmsChat.Add(chat);
            device.Album.Add(new SELLEVEXAlbum { AName = "Camera" });

            var parsed = SELLEVEXDevice.Parser.ParseFrom(global::Google.Protobuf.MessageExtensions.ToByteArray(device));

            Assert.Equal(device, parsed);
            Assert.Equal("hi", parsed.SmsChat[0].SmsMessage[0].MName);
        }

        [Theory]
        [InlineData(OperationOutType.Zip, OperationInType.Zip)]
        [InlineData(OperationOutType.Tar, OperationInType.All)]
        public void Folder_is_packed_and_extracted(OperationOutType outType, OperationInType inType)
        {
            string source = Path.Combine(_dir, "src");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "alpha");
            File.WriteAllBytes(Path.Combine(source, "sub", "b.bin"), Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            string archive = Path.Combine(_dir, "pack.arc");
            string target = Path.Combine(_dir, "out");
            var tool = new FolderToPackTool();
            int finished = 0;
            tool.Finished += () => finished++;

            Assert.True(tool.CompressFolder(source, archive, outType));
            tool.Extration(archive, target, inType);

            Assert.Equal(2, finished);
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(source, "sub", "b.bin")), File.ReadAllBytes(Path.Combine(target, "sub", "b.bin")));
        }
    }
}
