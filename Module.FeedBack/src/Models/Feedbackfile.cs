namespace Module.FeedBack.Models
{
    /// <summary>
    /// The feedback server's answer to an accepted ticket; a reply that reads as one counts as success.
    /// </summary>
    public class Feedbackfile
    {
    }
}
