using System.Collections.Generic;

namespace Core.AndroidSupport.Model
{
    public class HttpDocumentRoot
    {
        public List<HttpDocumentModel> list { get; set; }

        public int start { get; set; }
    }

    public class HttpDocumentModel
    {
        public string filePath { get; set; }

        public string displayName { get; set; }

        public long fileSize { get; set; }

        public bool isFile { get; set; }

        public string downloadUrl { get; set; }

        public string thumbnailUrl { get; set; }
    }
}
