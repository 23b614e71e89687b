// Stands in for the feedback server that the feedback dialog sends its tickets to (app setting
// "FeedbackServer"). Listens on 127.0.0.1 only and takes a ticket as a form (multipart with a "file" part, or
// url-encoded without one): fields email, body, language, version. A ticket with the same email and body as one
// it holds already is answered 422; any other is kept and answered 201 with its id and the file it got.
// It listens and stops as GoogleStandIn.LoopbackServer does.
// Run: mono FeedbackStandIn.exe [port]   (set FeedbackServer to the address it prints)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using GoogleStandIn;

namespace FeedbackStandIn
{
    public class Ticket
    {
        public int Id;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public string FileName;
        public byte[] File;
    }

    public class FeedbackServer : LoopbackServer
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        public List<Ticket> Tickets { get; } = new List<Ticket>();
        public string Address { get; }

        public FeedbackServer(int port = 0) : base(port)
        {
            Address = BaseAddress + "/tickets";
        }

        protected override void Fail(HttpListenerContext context, Exception ex) =>
            Reply(context, 400, "{\"error\":\"" + ex.Message.Replace("\"", "'") + "\"}");

        protected override void Answer(HttpListenerContext context)
        {
            byte[] data;
            using (var memory = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(memory);
                data = memory.ToArray();
            }
            var ticket = Read(context.Request.ContentType ?? "", data);
            if (!ticket.Fields.TryGetValue("email", out var email) || !email.Contains("@"))
            {
                Reply(context, 400, "{\"error\":\"email is missing\"}");
                return;
            }
            ticket.Fields.TryGetValue("body", out var body);
            lock (Tickets)
            {
                if (Tickets.Any(t => t.Fields["email"] == email && t.Fields.TryGetValue("body", out var b) && b == body))
                {
                    Reply(context, 422, "{\"error\":\"the ticket exists already\"}");
                    return;
                }
                ticket.Id = Tickets.Count + 1;
                Tickets.Add(ticket);
            }
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} ticket {ticket.Id} from {email}, file {ticket.FileName ?? "-"} ({ticket.File?.Length ?? 0} bytes)");
            Reply(context, 201, $"{{\"id\":{ticket.Id},\"fileName\":{(ticket.FileName == null ? "null" : "\"" + HttpUtility.JavaScriptStringEncode(ticket.FileName) + "\"")},\"fileSize\":{ticket.File?.Length ?? 0}}}");
        }

        private static Ticket Read(string contentType, byte[] data)
        {
            var ticket = new Ticket();
            if (!contentType.StartsWith("multipart/form-data"))
            {
                var form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(data));
                foreach (string key in form.Keys)
                    ticket.Fields[key] = form[key];
                return ticket;
            }
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            // Latin-1 keeps one char per byte, so the parts can be cut as text and their bytes taken back unchanged.
            string text = Latin1.GetString(data);
            foreach (var part in text.Split(new[] { boundary }, StringSplitOptions.None).Skip(1))
            {
                if (part.StartsWith("--"))
                    break;
                int split = part.IndexOf("\r\n\r\n");
                string head = part.Substring(0, split);
                string content = part.Substring(split + 4);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content;
                string name = Attribute(head, "name");
                if (name == "file")
                {
                    ticket.FileName = Attribute(head, "filename");
                    ticket.File = Latin1.GetBytes(content);
                }
                else
                {
                    ticket.Fields[name] = Encoding.UTF8.GetString(Latin1.GetBytes(content));
                }
            }
            return ticket;
        }

        private static string Attribute(string head, string name)
        {
            string key = " " + name + "=\"";
            int start = head.IndexOf(key);
            if (start < 0)
                return null;
            start += key.Length;
            return head.Substring(start, head.IndexOf('"', start) - start);
        }

        private static void Reply(HttpListenerContext context, int status, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public static void Main(string[] args)
        {
            using (var server = new FeedbackServer(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine($"feedback stand-in on {server.Address} (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
