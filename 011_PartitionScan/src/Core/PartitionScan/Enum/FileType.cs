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
        Document,
        // The names the recover module uses for Photo and Audio.
        Image = Photo,
        Voice = Audio
    }
}
