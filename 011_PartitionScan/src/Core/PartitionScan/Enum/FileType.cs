namespace Core.PartitionScan.Enum
{
    public enum FileType
    {
        /// <summary>
        /// Unknown is the default value.
        /// </summary>
        Unknown,
        Photo,
        Audio,
        Video,
        Document
    }
}
