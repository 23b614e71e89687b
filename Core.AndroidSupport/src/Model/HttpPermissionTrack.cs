using System.Collections.Generic;

namespace Core.AndroidSupport.Model
{
    public class HttpRequestPermissionTrack
    {
        public List<HttpRequestPermissionItemTrack> permissions { get; set; }
    }

    public class HttpRequestPermissionItemTrack
    {
        public string id { get; set; }
    }

    public class HttpRequestPermissionResultTrack
    {
        public bool available { get; set; }
    }
}
