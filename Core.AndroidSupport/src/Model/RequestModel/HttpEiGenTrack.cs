/*
 * Items pairing a size with an eigenvalue string and a session id, plus a root holding a list of
 * them and a start position.
 */
using System.Collections.Generic;

namespace Core.AndroidSupport.Model.RequestModel
{
    public class HttpEiGenTrack
    {
        public long size
        {
            get;
            set;
        }

        public string eigenvalue
        {
            get;
            set;
        }

        public string sessionId
        {
            get;
            set;
        }
    }

    public class HttpEiGenItemRoot
    {
        public List<HttpEiGenTrack> list
        {
            get;
            set;
        }

        public int start
        {
            get;
            set;
        }
    }
}
