namespace Project.DB.WhatsApp.Model
{
    /// <summary>
    /// Numbering differs from MessageTypeEnum, so convert between them by name or explicit mapping,
    /// never by cast.
    /// </summary>
    public enum MessageType
    {
        Document = 0,
        Photo = 1,
        FaceImage = 2,
        Video = 3,
        FaceVideo = 4,
        Contact = 5,
        Contacts = 6,
        Voice = 7,
        Location = 8,
        RealTimeLocation = 9,
        Text = 10,
        System = 11,
        Gif = 12,
        File = 13,
    }
}
