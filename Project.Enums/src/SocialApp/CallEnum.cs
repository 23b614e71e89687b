// Written from the callers: each member is one the code names.
namespace Project.Enums.SocialApp
{
    public enum CallEnum
    {
        AudioIncoming,
        AudioOutcoming,
        AudioUnknown,
        Blocked,
        Connected,
        DeclinedAudioCall,
        DeclinedVideoCall,
        Dialled,
        In_Audio,
        In_Video,
        InComing,
        Incoming,
        Out_Audio,
        Out_Video,
        OutGoing,
        Outgoing,
        Rejeted,
        VideoOutcoming,
        Voicemail,
        Dialed,
        DialedKnown,
        DialedNoService,
        Received,
        ReceivedKnown,
        // Missed calls rank above Video: a call type greater than Video counts as missed.
        Video,
        Missed,
        Missed_Audio,
        Missed_Video,
        MissedAudioCall,
        MissedVideoCall
    }
}
