/*
 * Result of a request, where only Post and PostBytes fill Headers and only SendFormUlr fills
 * CookieContainer.
 */
using System.Collections.Generic;
using System.Net;

namespace Core.BasicHttpLib.Model
{
    public class HttpRespData
    {
        public string Body { get; set; }

        public HttpStatusCode HttpStatusCode { get; set; }

        public IDictionary<string, string> Headers { get; set; }

        public CookieContainer CookieContainer { get; set; }
    }
}
