/*
 * Paging request for one album: the album's id, a start position and how many items to fetch.
 */
namespace Core.AndroidSupport.Model.RequestModel
{
    public class AlbumRequestTrack
    {
        public string albumId
        {
            get;
            set;
        }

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
