/*
 * Reply to the query POST: a result path, or an error.
 */
namespace Core.Android.Message.Model
{
    public class AndroidPathModel
    {
        public string path { get; set; }
        public string error { get; set; }
    }
}
