namespace Module.FeedBack.Models
{
    /// <summary>
    /// The feedback server's answer to an accepted ticket: its id and the file it received, if any.
    /// </summary>
    public class Feedbackfile
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public long FileSize { get; set; }
    }
}
