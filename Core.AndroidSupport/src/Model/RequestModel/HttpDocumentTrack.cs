using System.Collections.Generic;

namespace Core.AndroidSupport.Model.RequestModel
{
    public class HttpDocumentTrack
    {
        public string parentId { get; set; }
        public int start { get; set; }
        public int count { get; set; }
    }

    public class HttpCreateFolderTrack
    {
        public string fileName { get; set; }
        public string parentId { get; set; }
    }

    public class HttpSearchFileTrak
    {
        public string type { get; set; }
        public string keyword { get; set; }
        public int start { get; set; }
        public int count { get; set; }
    }

    public class HttpFileRenameTrack
    {
        public string oriPath { get; set; }
        public string desPath { get; set; }
    }

    public class HttpDeleteFileTrack
    {
        public List<HttpDeleteFileItemTrack> delFileData { get; set; }
    }

    public class HttpDeleteFileItemTrack
    {
        public string fileId { get; set; }
    }
}
