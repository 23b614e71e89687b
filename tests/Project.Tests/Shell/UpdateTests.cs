using System;
using System.IO;
using Project.Shell.Utilities.UpdateConfig;
using Xunit;

namespace Project.Tests.Shell
{
    public class UpdateTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public UpdateTests() => Directory.CreateDirectory(_root);

        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>
        /// The config at the UpdateConfigUrl address is read into the version, builds and release notes per
        /// language. (Whether the update is offered compares the build with the program's release date, a WPF
        /// resource: that part runs on Windows only.)
        /// </summary>
        [Fact]
        public void UpdateConfigIsReadIntoTheReleaseEntries()
        {
            var config = Path.Combine(_root, "update.xml");
            File.WriteAllText(config, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<plist version=""1.0""><dict><key>win</key><dict><key>update</key><dict>
  <key>product</key><dict><key>version</key><string>2.1.0</string><key>build</key><string>20250301</string><key>min</key><string>20240101</string></dict>
  <key>text</key><array>
    <dict><key>language</key><string>de-DE</string><key>url</key><string>https://example.org/de</string><key>text</key><array><string>Neu</string><string>Besser</string></array></dict>
    <string>not an entry</string>
    <dict><key>language</key><string>en-US</string><key>url</key><string>https://example.org/en</string></dict>
  </array>
</dict></dict></dict></plist>");
            AutoUpdate.ConfigUrl = new Uri(config).AbsoluteUri;

            var info = AutoUpdate.Instance.QuerySoftwareUpate(false);

            Assert.Equal(new Version(2, 1, 0), info.AppVersion);
            Assert.Equal("20250301", info.ReleaseTime);
            Assert.Equal("20240101", info.MinTime);
            Assert.Equal(new[] { "de-DE", "en-US" }, info.ReleaseLogList.ConvertAll(l => l.Language));
            Assert.Equal(new[] { "Neu", "Besser" }, info.ReleaseLogList[0].Details);
            Assert.Empty(info.ReleaseLogList[1].Details);
            Assert.Equal("https://example.org/en", info.ReleaseLogList[1].Url);

            AutoUpdate.ConfigUrl = new Uri(Path.Combine(_root, "missing.xml")).AbsoluteUri;
            Assert.Null(AutoUpdate.Instance.QuerySoftwareUpate(false).AppVersion);
        }
    }
}
