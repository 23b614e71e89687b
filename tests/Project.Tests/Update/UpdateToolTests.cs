using System;
using System.IO;
using System.IO.Compression;
using Update.Utilities;
using Xunit;

namespace Project.Tests.Update
{
    public class UpdateToolTests
    {
        [Fact]
        public void FailedUpdateIsRolledBackAndTheNextOneLands()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var package = Path.Combine(root, "package");
            Directory.CreateDirectory(Path.Combine(package, "sub"));
            File.WriteAllText(Path.Combine(package, "a.txt"), "new");
            File.WriteAllText(Path.Combine(package, "sub", "b.txt"), "new");
            var served = Path.Combine(root, "served.zip");
            ZipFile.CreateFromDirectory(package, served);
            // The shell's update window downloads the package (app setting UpdatePackageUrl) and hands it to Update.exe.
            var source = Path.Combine(root, "update.zip");
            Assert.True(new Core.Downloader.Business.Downloader().Download(new Uri(served).AbsoluteUri, source));
            var target = Path.Combine(root, "app");
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "a.txt"), "old");
            LogMesage.Instance.Init(root);
            // A package 7-Zip cannot open installs nothing and is reported as failed.
            var broken = Path.Combine(root, "broken.zip");
            File.WriteAllText(broken, "not an archive");
            UpdateTool.Instance.Extract(broken, target, "missing.exe");
            Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("0", File.ReadAllText(Path.Combine(target, "setup.ini")));

            // A file where the package has a folder makes the copy fail after a.txt was replaced.
            File.WriteAllText(Path.Combine(target, "sub"), "file");

            UpdateTool.Instance.Extract(source, target, "missing.exe");

            Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("0", File.ReadAllText(Path.Combine(target, "setup.ini")));

            File.Delete(Path.Combine(target, "sub"));
            UpdateTool.Instance.Extract(source, target, "missing.exe");

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
            Assert.Equal("1", File.ReadAllText(Path.Combine(target, "setup.ini")));
            Directory.Delete(root, true);
        }
    }
}
