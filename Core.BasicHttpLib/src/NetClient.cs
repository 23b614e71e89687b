using System.Net;

namespace Core.BasicHttpLib
{
    /// <summary>
    /// Web client for plain one-shot requests (DownloadString and the like).
    /// </summary>
    public class NetClient : WebClient
    {
    }
}
