/*
 * Holds an erase reply as two plain strings, a result and a type.
 */
namespace Core.AndroidSupport.Model.RequestModel
{
    public class HttpEraseDeviceResultTrack
    {
        public string result
        {
            get;
            set;
        }

        public string type
        {
            get;
            set;
        }
    }


}
