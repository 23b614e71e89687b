using System.IO;

namespace Core.BasicHttpLib
{
    /// <summary>
    /// ResponseCode is the status name, e.g. "OK" or "PartialContent".
    /// </summary>
    public class HttpResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseBody { get; set; }
        public Stream ResponseStream { get; set; }

        public void Close()
        {
            ResponseStream?.Dispose();
        }
    }
}
