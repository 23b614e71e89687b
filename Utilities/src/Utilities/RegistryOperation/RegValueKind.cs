/*
 * Registry value kinds with fixed numbers from 0 to 6, so casts from stored integers stay stable.
 */
namespace Utilities.RegistryOperation
{
    public enum RegValueKind
    {
        Unknown = 0,
        String = 1,
        ExpandString = 2,
        Binary = 3,
        DWord = 4,
        MultiString = 5,
        QWord = 6
    }
}
