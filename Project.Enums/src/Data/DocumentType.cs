// Written from the callers: each member is one the code names.
namespace Project.Enums.Data
{
    public enum DocumentType
    {
        DocumentType_EXCEL,
        DocumentType_PPT,
        DocumentType_TXT,
        DocumentType_WORD,
        Excel,
        PPT,
        TXT,
        Unknown,
        World
    }
}
