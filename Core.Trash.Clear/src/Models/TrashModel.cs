/*
 * One file reported by a scan, deserialized from a JSON message sent over the scan socket.
 */
namespace Core.Trash.Clear.Models
{
    public class TrashModel
    {

        public string path { get; set; }

        public long size { get; set; }

        public string fileType { get; set; }

    }
}
