/*
 * Groups seven feature code strings as constants; the class is sealed and holds only consts, so it
 * serves purely as a named lookup.
 */
namespace Service.DllResSvrLibrary.Model
{
    public sealed class ProductFeature
    {
        public const string unlock = "35-001";
        public const string fix = "35-002";
        public const string bypass = "35-003";
        public const string recover = "35-004";
        public const string extract = "35-005";
        public const string reinstall = "35-006";
        public const string clean = "35-007";
    }
}
