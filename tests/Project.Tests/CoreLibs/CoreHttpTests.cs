using Core.BasicHttpLib;
using Core.Http;
using Project.Tests.Android;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Project.Tests.CoreLibs
{
    [Collection("PhoneStandIn")]
    public class CoreHttpTests
    {
        [Fact]
        public void FileIsUploadedToPhoneAgentAsForm()
        {
            using (var phone = new PhoneStandIn())
            {
                var answer = new ImportAndroidUtils().UploadFile("http://" + phone.HttpAddress + "/googlebackupinsert", new MemoryStream(Encoding.UTF8.GetBytes("backup-data")),
                    "", 3000, new List<HeaderEntity> { new HeaderEntity("filename", "backup.db") });

                Assert.Equal("insert ok", answer);
                Assert.Equal("backup-data", File.ReadAllText(Path.Combine(phone.Sdcard, "backup.db")));
            }
        }
    }
}
