using System;

namespace Project.DB.WhatsApp.Model
{
    /// <summary>
    /// Numbers differ from MessageType; Video is 2 here but 3 there.
    /// </summary>
    public enum Flags
    {
        FaceImage = 0,
        Contacts = 1,
        Video = 2,
        Normal = 3,
        None = 0,
        MessageExist = 4,
        SendRequested = 8,
        AckRequest = 16,
        MarkAckRequest = 32,
        NeedVerification = 64,
        HasSection = 128,
    }
}
