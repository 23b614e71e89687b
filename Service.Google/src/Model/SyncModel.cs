namespace Service.Google.Model
{
    /// <summary>
    /// One progress update; Progress holds the percent text without the '%' sign.
    /// </summary>
    public class SyncModel
    {
        public string FileName { get; set; }
        public string Progress { get; set; }
        public bool Complete { get; set; }
    }
}
