namespace Core.Samsung.Enums
{
    /// <summary>
    /// Reasons raised through ErrorEvent. matchError means no firmware matched the given version.
    /// </summary>
    public enum RomGetError
    {
        matchError,
        downloadError,
        // The Extract module's name for a firmware code that matches no version.
        GetVersionFail = matchError
    }
}
