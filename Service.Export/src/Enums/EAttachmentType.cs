/*
 * Lists attachment kinds, with Unknown first so it is the enum's zero value.
 */
namespace Service.Export.Enums
{
    public enum EAttachmentType
    {
        Unknown,
        Document,
        Audio,
        Zip,
        Contact,
        Emoji,
        File,
        Image,
        Location,
        Video
    }
}
