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
        Voice = Audio,
        // Joined by the Extract module.
        Media_Photo = Photo,
        Media_Audio = Audio,
        Media_Video = Video,
        Media_Docuemnt = Document,
    }
}
