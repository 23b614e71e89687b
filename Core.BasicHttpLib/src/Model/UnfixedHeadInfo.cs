namespace Core.BasicHttpLib
{
    /// <summary>
    /// Where the current chunk sits in the file; NewUrl, once set, takes the place of the upload URL.
    /// </summary>
    public class UnfixedHeadInfo
    {
        public long FileSize { get; set; }
        public long Offset { get; set; }
        public bool IsAdd { get; set; }
        public int BlockSize { get; set; }
        public int NumChunk { get; set; }
        public int NumChunks { get; set; }
        public string NewUrl { get; set; }
    }
}
