// Written from the callers: each member is one the code names.
namespace Module.Base.Enums
{
    /// <summary>
    /// The step guides: entering download mode, entering recovery, wiping in recovery.
    /// </summary>
    public enum GuideEnum
    {
        Download,
        Recovery,
        Wipe
    }
}
