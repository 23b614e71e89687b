namespace Project.DB.WhatsApp.Model
{
    /// <summary>
    /// Numbering differs from MessageTypeEnum, so convert between them by name or explicit mapping,
    /// never by cast.
    /// </summary>
    public enum MessageType
    {
        Document = 0,
        Video = 3,
        Contact = 5,
        Location = 8,
        Text = 10,
        System = 11,
        Gif = 12,
        Image = 14,
        Audio = 15,
        Multi_Vcard = 16,
        Missed_Call = 17,
        Sticker = 18,
        Update = 19,
        Vcard = 20,
        Others = 21,
        Call = Gif,
        MultiVcard = Multi_Vcard,
        LiveLocation = Missed_Call,

        // Upper-case names used by the export conversion.
        TEXT = Text,
        IMAGE = Image,
        VIDEO = Video,
        AUDIO = Audio,
        CONTACT = Contact,
        LOCATION = Location,
        DOCUMENT = Document,
        GIF = Gif,

        // Names used when writing an Android database: each is the type that reading one gives for
        // the same media_wa_type.
        MessageTypeText = Text,
        MessageTypeImage = Image,
        MessageTypeVoice = Audio,
        MessageTypeVideo = Video,
        MessageTypeVContact = Contact,
        MessageTypeVWLink = Location,
        MessageTypeMedia = Document,
        MessageTypeGif = Gif,
        MessageTypeVCard = Multi_Vcard,
        MessageTypeLocation = Missed_Call,
        MessageTypeSticker = Sticker,
        MessageTypeEmoji = Update,

        // Names used when reading a cloud backup.
        Message = 30,
        Status_Change = 31,
        FromMe_Message = 32,
        FromMe_Code = 33,
        FromMe_Image = 34,
        Location_2 = 35,
        Group_SelfJoin = 36,
        Group_IncludedJoin = 37,
        Unknown_Contact = 38,
        MissedVideo = 39,
        Shared_Contact = 40,
    }
}
