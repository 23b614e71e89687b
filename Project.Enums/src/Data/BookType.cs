// Written from the callers: each member is one the code names.
namespace Project.Enums.Data
{
    public enum BookType
    {
        BookType_EPUB,
        BookType_PDF,
        Epub,
        PDF,
        Unknown
    }
}
