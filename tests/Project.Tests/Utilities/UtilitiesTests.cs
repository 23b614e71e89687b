using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Utilities.AES;
using Utilities.Config;
using Utilities.Plist;
using Utilities.TimeStamp;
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
        public void Time_stamp_is_taken_for_a_zone_west_of_utc()
        {
            Assert.Equal(8L * 3600 * 1000, TimeStampConverter.GetTimeStampFromDate(new DateTime(1970, 1, 1), -8));
        }

        [Fact]
        public void Folder_is_packed_and_extracted()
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

            Assert.True(tool.CompressFolder(source, archive, OperationOutType.Zip));
            tool.Extration(archive, target, OperationInType.All);

            Assert.Equal(2, finished);
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(source, "sub", "b.bin")), File.ReadAllBytes(Path.Combine(target, "sub", "b.bin")));
        }
    }
}
