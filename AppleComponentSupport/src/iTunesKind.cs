/*
 * Defines one enum with three members.
 */
namespace AppleComponentSupport
{
    /// <summary>
    /// Members take values 0, 1 and 2, so default(iTunesKind) is microsoft, not none.
    /// </summary>
    public enum iTunesKind { microsoft, apple, none };

 }
