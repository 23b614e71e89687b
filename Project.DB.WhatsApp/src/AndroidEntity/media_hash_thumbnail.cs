/*
 * Pairs a media_hash string with thumbnail bytes; there is no numeric _id, so the hash is the only
 * non-binary field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class media_hash_thumbnail
    {
        string _media_hash ;
        byte[] _thumbnail;

        public string media_hash { get => _media_hash ; set => _media_hash  = value; }
        public byte[] thumbnail { get => _thumbnail; set => _thumbnail = value; }
    }

}
