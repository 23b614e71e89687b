/*
 * One MMS part row: mid links it to its message, and _id becomes the attachment id and the id in
 * its download link. cl and cid get the same ISO-8859-1 to UTF-8 re-decoding as MMSModel.sub, and
 * assigning null to them is ignored.
 */
using System.Text;

namespace Core.Android.Message.Model
{
    public class PartModel
    {
        /// <summary>
        /// Compared with the int-cast MMS _id in BuildPart.
        /// </summary>
        public int mid { get; set; }
        private string _cl;

        public string cl
        {
            get { return _cl; }
            set
            {
                if (value != null)
                {
                    _cl = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(value));
                }
            }
        }
        public string ct { get; set; }
        public int _id { get; set; }
        public string text { get; set; }
        private string _cid;
        public string cid
        {
            get { return _cid; }
            set
            {
                if (value != null)
                {
                    _cid = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(value));
                }
            }
        }
        public int seq { get; set; }
        public int chset { get; set; }
        public string name { get; set; }
    }
}
