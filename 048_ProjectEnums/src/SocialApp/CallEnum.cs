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
        Missed,
        Missed_Audio,
        Missed_Video,
        MissedAudioCall,
        MissedVideoCall,
        Out_Audio,
        Out_Video,
        OutGoing,
        Outgoing,
        Rejeted,
        Video,
        VideoOutcoming,
        Voicemail
    }
}
