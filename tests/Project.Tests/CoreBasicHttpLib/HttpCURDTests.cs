using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Core.BasicHttpLib.imp;
using Core.BasicHttpLib.Model;
using Xunit;

namespace Project.Tests.CoreBasicHttpLib
{
    public class HttpCURDTests
    {
        private static string LocalUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // Answers `count` requests on 127.0.0.1 with what `answer` computes from each, then stops.
        private static async Task Serve(string url, int count, Func<HttpListenerContext, string> answer, Func<Task> client)
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var server = Task.Run(() =>
                {
                    for (int i = 0; i < count; i++)
                    {
                        var context = listener.GetContext();
                        var text = answer(context);
                        using (var writer = new StreamWriter(context.Response.OutputStream))
                            writer.Write(text);
                    }
                });
                await client();
                await server;
            }
        }

        [Fact]
        public async Task GetPostAndFormReachTheServer()
        {
            var url = LocalUrl();
            var http = new calriVioHttpCURD();
            HttpRespData get = null, post = null, form = null;
            var cookies = new CookieContainer();

            await Serve(url, 3, context =>
            {
                context.Response.AddHeader("X-Reply", "yes");
                context.Response.AppendCookie(new Cookie("s", "1"));
                return context.Request.HttpMethod + " " + context.Request.RawUrl + " " + context.Request.Headers["X-Token"] + " "
                    + new StreamReader(context.Request.InputStream).ReadToEnd();
            }, async () =>
            {
                get = await http.Get(new HttpReqData { Url = url + "api", Parameters = new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }, Headers = new Dictionary<string, string> { { "X-Token", "t" } } });
                post = await http.Post(new HttpReqData { Url = url + "api", Body = "{\"x\":1}" });
                form = await http.SendFormUlr(url + "form", new Dictionary<string, string> { { "k", "v w" } }, cookieContainer: cookies);
            });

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
            var url = LocalUrl();
            var savePath = Path.GetTempFileName();
            File.WriteAllText(savePath, "hello ");
            ProgressData last = null;

            await Serve(url, 1, context =>
            {
                context.Response.StatusCode = 206;
                return context.Request.Headers["Range"] == "bytes=6-11" ? "world" : "wrong range";
            }, () => new calriVioHttpFile().Download(new DownloadReqData { ContinueLoad = true, SavePath = savePath, FileSize = 11 },
                new HttpReqData { Url = url + "file" }, p => last = p));

            Assert.Equal("hello world", File.ReadAllText(savePath));
            Assert.Equal(TaskState.succeed, last.State);
            Assert.Equal(5, last.Received);
            File.Delete(savePath);
        }

        [Fact]
        public async Task UnreachableServerGivesEmptyResultOrNull()
        {
            var url = LocalUrl();
            var http = new calriVioHttpCURD();

            var get = await http.Get(new HttpReqData { Url = url });

            Assert.Equal((HttpStatusCode)0, get.HttpStatusCode);
            Assert.Null(get.Body);
            Assert.Null(await http.SendFormUlr(url, null));
            await Assert.ThrowsAsync<NotSupportedException>(() => http.Put(new HttpReqData()));
        }
    }
}
