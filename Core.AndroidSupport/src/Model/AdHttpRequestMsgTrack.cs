/*
 * A message text with a numeric code, plus one lazily created shared instance.
 */
using System.Runtime.Serialization.Json;

namespace Core.AndroidSupport.Model
{
    public class AdHttpRequestMsgTrack
    {
        public string msg { get; set; }
        public int code { get; set; }

        private static AdHttpRequestMsgTrack _instence;
        /// <summary>
        /// Creates the instance on its first call and returns that same object on every later call.
        /// </summary>
        public static AdHttpRequestMsgTrack getInstence()
        {
            if (_instence == null)
            {
                _instence = new AdHttpRequestMsgTrack();
                return _instence;
            }
            else
            {
                return _instence;
            }
        }
    }
}
