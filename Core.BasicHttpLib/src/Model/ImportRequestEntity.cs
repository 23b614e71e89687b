using System.Collections.Generic;

namespace Core.BasicHttpLib
{
    /// <summary>
    /// A file (sourceUrl) to post as a form to requestUrl, with extra form fields in attributes.
    /// </summary>
    public class ImportRequestEntity
    {
        public string requestUrl { get; set; }
        public string ip { get; set; }
        public string sourceUrl { get; set; }
        public Dictionary<string, string> attributes { get; set; } = new Dictionary<string, string>();
    }
}
