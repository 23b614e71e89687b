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
        // The names the WhatsApp pages match media files by.
        Media_Photo = Photo,
        Media_Audio = Audio,
        Media_Video = Video,
        Media_Docuemnt = Document
    }
}
