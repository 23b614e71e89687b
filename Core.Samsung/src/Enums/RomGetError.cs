namespace Core.Samsung.Enums
{
    /// <summary>
    /// Reasons raised through ErrorEvent. matchError means no firmware matched the given version;
    /// EmptyPDA means no version was given to download.
    /// </summary>
    public enum RomGetError
    {
        matchError,
        downloadError,
        EmptyPDA,
        // Joined by the Extract module.
        GetVersionFail = matchError,
    }
}
