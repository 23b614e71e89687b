/*
 * Plist format choice, where Auto is 0 and therefore the default value.
 */
namespace Utilities.Plist
{
    public enum PlistType
    {
        Auto,
        Binary,
        Xml
    }
}
