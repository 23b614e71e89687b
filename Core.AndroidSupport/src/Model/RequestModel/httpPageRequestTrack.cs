/*
 * Paging request giving a start position and how many items to return.
 */
namespace Core.AndroidSupport.Model.RequestModel
{
    public class HttpPageRequestTrack
    {
        public int start
        {
            get;
            set;
        }

        public int count
        {
            get;
            set;
        }
    }
}
