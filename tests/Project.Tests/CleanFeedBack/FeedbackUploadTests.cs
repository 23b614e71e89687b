using FeedbackStandIn;
using ICSharpCode.SharpZipLib.Zip;
using Module.FeedBack.Uitilites;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Project.Tests.CleanFeedBack
{
    public class FeedbackUploadTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "feedback-" + Guid.NewGuid().ToString("N"));
        private readonly FeedbackServer _server = new FeedbackServer();
        private readonly List<string> _results = new List<string>();
        private readonly List<(double, long)> _progress = new List<(double, long)>();

        public FeedbackUploadTests()
        {
            Directory.CreateDirectory(_dir);
            FeedbackUpload.ServerAddress = _server.Address;
        }

        private void Send(string email, string body, string file)
        {
            new FeedbackUpload().UpLoadFile(email, body, "en", "1.0.0", new FBUploadModel(file, new CancellationTokenSource()),
                (percent, size, taskId) => _progress.Add((percent, size)), _results.Add).Wait();
        }

        [Fact]
        public void TicketWithTwoFilesZippedIsReceivedAndARepeatIsAnswered422()
        {
            // The dialog zips two or more attachments into one archive before sending (FeedBackViewModel.CompressedFiles).
            string zip = Path.Combine(_dir, "logfiles.zip");
            using (var stream = new ZipOutputStream(File.Create(zip)))
            {
                foreach (var name in new[] { "a.log", "b.txt" })
                {
                    stream.PutNextEntry(new ZipEntry(name));
                    var bytes = System.Text.Encoding.UTF8.GetBytes("content of " + name);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }

            Send("ann@example.com", "<br>App closes on start</br>", zip);

            var ticket = Assert.Single(_server.Tickets);
            Assert.Equal(("ann@example.com", "<br>App closes on start</br>", "en", "1.0.0"),
                (ticket.Fields["email"], ticket.Fields["body"], ticket.Fields["language"], ticket.Fields["version"]));
            Assert.Equal(File.ReadAllBytes(zip), ticket.File);
            using (var received = new ZipFile(new MemoryStream(ticket.File)))
                Assert.Equal(new[] { "a.log", "b.txt" }, received.Cast<ZipEntry>().Select(e => e.Name));
            Assert.Contains($"\"id\":1,\"fileName\":\"logfiles.zip\",\"fileSize\":{new FileInfo(zip).Length}", Assert.Single(_results));
            Assert.Equal(100, _progress.Last().Item1);

            _results.Clear();
            Send("ann@example.com", "<br>App closes on start</br>", zip);
            Assert.Equal(new[] { "422" }, _results);
            Assert.Single(_server.Tickets);
        }

        [Fact]
        public void TicketWithoutFileIsSentAsForm()
        {
            Send("bob@example.com", "<br>Question</br>", null);

            var ticket = Assert.Single(_server.Tickets);
            Assert.Equal(("bob@example.com", null), (ticket.Fields["email"], ticket.File));
            Assert.Contains("\"id\":1", Assert.Single(_results));
        }

        [Fact]
        public void FailedUploadReportsZeroProgressAndNoAnswer()
        {
            string file = Path.Combine(_dir, "logfile.zip");
            File.WriteAllText(file, "x");
            _server.Dispose();

            Send("ann@example.com", "text", file);
            Send("ann@example.com", "text", null);

            Assert.Empty(_results);
            Assert.Equal(new[] { (0.0, 0L), (0.0, 0L) }, _progress);
        }

        public void Dispose()
        {
            _server.Dispose();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }
}
