/*
 * Call direction and outcome kinds, turned into display text by EHtmlCallLog.MatchCallType.
 */
namespace Service.Export.Enums
{
    public enum ECallLogType
    {
        Unknown,
        InComing,
        InComing_Refused,
        InComing_Missed,
        OutGoing,
        OutGoing_NoResponse,
        OutGoing_Refused
    }
}
