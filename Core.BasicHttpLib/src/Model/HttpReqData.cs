/*
 * Request description for all calls: the CURD methods append Parameters to Url as a query string,
 * Post sends Body as JSON, and PostBytes sends Bytes as octet-stream.
 */
using System.Collections.Generic;

namespace Core.BasicHttpLib.Model
{
    public class HttpReqData
    {
        public IDictionary<string, string> Headers { get; set; }

        public IDictionary<string, string> Parameters { get; set; }

        public string Url { get; set; }

        public string Body { get; set; }

        public byte[] Bytes { get; set; }
    }
}
