// Stands in for the usage tracking server that Core.Tracing sends events to (appSetting "TrackingServer").
// Listens on 127.0.0.1 only, prints each event it gets (category, action, label) and answers 200;
// it stops on Enter or after an idle quarter hour.
// Run: mono TrackingStandIn.exe [port]   (default 8731; set TrackingServer to http://127.0.0.1:8731/collect)
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace TrackingStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var idle = new Timer(p => listener.Close(), null, TimeSpan.FromMinutes(15), Timeout.InfiniteTimeSpan);
            Task.Run(() => { if (Console.ReadLine() != null) listener.Close(); });
            Console.WriteLine($"tracking stand-in on http://127.0.0.1:{port}/ (Enter stops it)");
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                idle.Change(TimeSpan.FromMinutes(15), Timeout.InfiniteTimeSpan);
                var query = context.Request.QueryString;
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} ec={query["ec"]} ea={query["ea"]} el={query["el"]} cd2={query["cd2"]}");
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }
    }
}
