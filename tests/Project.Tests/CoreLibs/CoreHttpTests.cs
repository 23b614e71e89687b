using Core.BasicHttpLib;
using Core.Http;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Project.Tests.CoreLibs
{
    public class CoreHttpTests
    {
        [Fact]
        public void FileIsUploadedToPhoneAgentAsForm()
        {
            // Phone agent stand-in: stores the posted form body and answers how many bytes it got.
            string received = null;
            using (var server = new LocalServer((request, body) => { received = body; return "insert ok " + request.Headers["filename"]; }))
            {
                var answer = new ImportAndroidUtils().UploadFile(server.Url + "insert", new MemoryStream(Encoding.UTF8.GetBytes("backup-data")),
                    "/sdcard/backup.db", 3000, new List<HeaderEntity> { new HeaderEntity("filename", "backup.db") });

                Assert.Equal("insert ok backup.db", answer);
                Assert.Contains("filename=\"backup.db\"", received);
                Assert.Contains("\r\n\r\nbackup-data\r\n--", received);
                Assert.Equal("/sdcard/backup.db", Assert.Single(server.Requests).Headers["path"]);
            }
        }
    }
}
