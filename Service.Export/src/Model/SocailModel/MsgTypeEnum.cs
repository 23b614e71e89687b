namespace Service.Export.Model.SocailModel
{
    /// <summary>
    /// The numeric values are stated explicitly, so existing values must not be renumbered.
    /// </summary>
    public enum MsgTypeEnum
    {
        Text = 0,
        Image = 1,
        ImageRemark = 2,
        Video = 3,
        VideoRemark = 4,
        Gif = 5,
        GifRemark = 6,
        Audio = 7,
        System = 8,
        Location = 9,
        Contact = 10,
        File = 11,
        Call = 12,
        Document = 13,
        // Named by the Extract module's WhatsApp page: three kinds of their own and its names for
        // three above.
        Sticker = 14,
        VcardsWithContactName = 15,
        GroupProfilePic = 16,
        Locations = Location,
        VCard = Contact,
        DocumentWithCaption = Document,
        // The name a caller uses for Text.
        TXT = Text,
        // The names the recover module's WhatsApp page uses; nothing here produces a link message.
        TEXT = Text,
        IMAGE = Image,
        VIDEO = Video,
        AUDIO = Audio,
        DOCUMENT = Document,
        LOCATION = Location,
        VIDEO_MSG = VideoRemark,
        VCARD = Contact,
        GROUPS = System,
        LINK = 14
    }

}
