/*
 * StreamKind and InfoKind number their members from 0 in declaration order. MediaTypes uses bit
 * values so kinds can be combined: AudioAndVideo is Audio | Video (0x01 | 0x02 = 0x03).
 */
namespace Utilities.Helper
{
    public enum StreamKind
    {
        General,
        Video,
        Audio,
        Text,
        Chapters,
        Image
    }

    public enum InfoKind
    {
        Name,
        Text,
        Measure,
        Options,
        NameText,
        MeasureText,
        Info,
        HowTo
    }

    public enum MediaTypes
    {
        None = 0x00,
        Audio = 0x01,
        Video = 0x02,
        AudioAndVideo = 0x03,
        Photo = 0x04,
        Text = 0x08,
        Chapters = 0x10,
        MenuCount = 0x20
    }
}
