using Core.BasicHttpLib;
using Core.Http;
using Project.Tests.Android;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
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

        /// <summary>A chunked upload whose second block gets no answer in time fails, and no later block is sent.</summary>
        [Fact]
        public async Task ChunkedUploadWithAnUnansweredBlockFails()
        {
            var blocks = new ConcurrentQueue<string>();
            using (var server = new LocalServer((context, body) =>
            {
                blocks.Enqueue(body);
                if (body == "bbbb")
                    Thread.Sleep(1500);
                return "ok";
            }))
            {
                var file = Path.GetTempFileName();
                File.WriteAllText(file, "aaaabbbbcccc");
                var entity = new UploadEntity { Url = server.Url, SourcePath = file, FileSize = 12, Totalsize = 12, ChunkSize = 4 };

                Action<HttpReqNetClient, UnfixedHeadInfo, byte[]> timeout = (client, head, bytes) => { if (head.NumChunk == 2) client.TimeOutSet(500); };

                Assert.False(await new UploadFileUtil().UploadFile(entity, null, timeout, null));
                Assert.False(await new UploadFileUtil().UploadFilelist(entity, null, 0, timeout, null));
                Assert.DoesNotContain("cccc", blocks);
            }
        }
    }
}
