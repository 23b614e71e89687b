using System.Collections.Generic;

namespace Core.AndroidSupport.Model
{
    public class HttpThreadsRoot
    {
        public List<HttpThreadsEntity> list { get; set; }

        public int start { get; set; }
    }

    public class HttpThreadsEntity
    {
        public string threadsname { get; set; }

        public List<HttpSMSEntity> smsList { get; set; }
    }

    public class HttpSMSEntity
    {
        public long date { get; set; }

        public string address { get; set; }

        public string body { get; set; }
    }

    public class HttpDefaultSMSAppTrack
    {
        public bool isDefaultSMSApp { get; set; }
    }

    public class HttpSetDefaultSMSAppTrack
    {
        public bool setDefaultSMSApp { get; set; }
    }

    public class HttpResetDefaultSMSAppTrack
    {
        public bool resetDefaultSMSApp { get; set; }
    }

    public class HttpPartModel
    {
        public string id { get; set; }
        public string name { get; set; }
        public string cl { get; set; }
        public byte[] _data { get; set; }
    }
}
