// Written from the callers: each member is one the code names.
namespace Project.Enums.SocialApp
{
    public enum AttachmentType
    {
        FILE,
        Image,
        LOCATION,
        TXT,
        VCARD,
        Video,
        VOICE
    }
}
