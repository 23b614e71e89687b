namespace Core.Samsung.Enums
{
    /// <summary>
    /// Reasons raised through ErrorEvent. matchError means no firmware matched the given version.
    /// </summary>
    public enum RomGetError
    {
        matchError,
        downloadError
    }
}
