using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Core.BasicHttpLib.imp;
using Core.BasicHttpLib.Model;
using Project.Tests.CoreLibs;
using Xunit;

namespace Project.Tests.CoreBasicHttpLib
{
    public class HttpCURDTests
    {
        [Fact]
        public async Task GetPostAndFormReachTheServer()
        {
            var http = new calriVioHttpCURD();
            HttpRespData get, post, form;
            var cookies = new CookieContainer();
            string url;

            using (var server = new LocalServer((context, body) =>
            {
                context.Response.AddHeader("X-Reply", "yes");
                context.Response.AppendCookie(new Cookie("s", "1"));
                return context.Request.HttpMethod + " " + context.Request.RawUrl + " " + context.Request.Headers["X-Token"] + " " + body;
            }))
            {
                url = server.Url;
                get = await http.Get(new HttpReqData { Url = url + "api", Parameters = new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }, Headers = new Dictionary<string, string> { { "X-Token", "t" } } });
                post = await http.Post(new HttpReqData { Url = url + "api", Body = "{\"x\":1}" });
                form = await http.SendFormUlr(url + "form", new Dictionary<string, string> { { "k", "v w" } }, cookieContainer: cookies);
            }

            Assert.Equal(HttpStatusCode.OK, get.HttpStatusCode);
            Assert.Equal("GET /api?a=1&b=2 t ", get.Body);
            Assert.Equal("POST /api  {\"x\":1}", post.Body);
            Assert.Equal("yes", post.Headers["X-Reply"]);
            Assert.Equal("POST /form  k=v+w", form.Body);
            Assert.Equal("1", cookies.GetCookies(new Uri(url + "form"))["s"].Value);
        }

        [Fact]
        public async Task DownloadResumesAfterThePartOnDisk()
        {
            var savePath = Path.GetTempFileName();
            File.WriteAllText(savePath, "hello ");
            ProgressData last = null;

            using (var server = new LocalServer((context, body) =>
            {
                context.Response.StatusCode = 206;
                return context.Request.Headers["Range"] == "bytes=6-11" ? "world" : "wrong range";
            }))
                await new calriVioHttpFile().Download(new DownloadReqData { ContinueLoad = true, SavePath = savePath, FileSize = 11 },
                    new HttpReqData { Url = server.Url + "file" }, p => last = p);

            Assert.Equal("hello world", File.ReadAllText(savePath));
            Assert.Equal(TaskState.succeed, last.State);
            Assert.Equal(5, last.Received);

            // A plain download over an earlier file replaces it with the whole body.
            using (var server = new LocalServer((context, body) => "new"))
                await new calriVioHttpFile().Download(new DownloadReqData { SavePath = savePath, FileSize = 3 },
                    new HttpReqData { Url = server.Url + "file" }, null);
            Assert.Equal("new", File.ReadAllText(savePath));
            File.Delete(savePath);
        }

        [Fact]
        public async Task UnreachableServerGivesEmptyResultOrNull()
        {
            string url;
            using (var server = new LocalServer((context, body) => "")) url = server.Url;
            var http = new calriVioHttpCURD();

            var get = await http.Get(new HttpReqData { Url = url });

            Assert.Equal((HttpStatusCode)0, get.HttpStatusCode);
            Assert.Null(get.Body);
            Assert.Null(await http.SendFormUlr(url, null));
            await Assert.ThrowsAsync<NotSupportedException>(() => http.Put(new HttpReqData()));
        }
    }
}
