using Core.BasicHttpLib;
using Core.Http;
using Project.Tests.Android;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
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

        /// <summary>Each form field of a list upload is a part of its own, ahead of the file.</summary>
        [Fact]
        public async Task ListUploadSendsEachFieldAsItsOwnPart()
        {
            string form = null, type = null;
            using (var server = new LocalServer((context, body) => { form = body; type = context.Request.ContentType; return "ok"; }))
            {
                var file = Path.GetTempFileName();
                File.WriteAllText(file, "data");
                var entity = new UploadEntity { Url = server.Url, SourcePath = file, SourceName = "a.txt", FileSize = 4, Totalsize = 4, ChunkSize = 4 };

                Assert.True(await new UploadFileUtil().FormUploadAsynclist(null, new Dictionary<string, string> { ["email"] = "a@b.c", ["lang"] = "en" }, entity, 0, null, answer => { }));
                var parts = form.Split(new[] { "--" + type.Split('"')[1] }, StringSplitOptions.None).Where(p => p.Contains("Content-Disposition"));
                Assert.Equal(new[] { "email", "lang", "file" }, parts.Select(p => Regex.Match(p, "name=\"(\\w+)\"").Groups[1].Value));
            }
        }

        /// <summary>A file that the server refuses is reported as failed.</summary>
        [Fact]
        public async Task FileRefusedByTheServerIsReportedFailed()
        {
            using (var server = new LocalServer((context, body) => { context.Response.StatusCode = 500; return "error"; }))
            {
                var file = Path.GetTempFileName();
                File.WriteAllText(file, "data");
                var results = new List<bool>();

                await new UploadFileUtil().UploadFilelist(new List<ImportRequestEntity> { new ImportRequestEntity { sourceUrl = file, requestUrl = server.Url } },
                    (sent, count, total) => results.Add(sent), null, null, null, new TaskModel { cts = new CancellationTokenSource() });
                Assert.Equal(new[] { false }, results);
            }
        }
    }
}
