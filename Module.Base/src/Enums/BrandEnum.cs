// Written from the callers: each member is one the code names.
namespace Module.Base.Enums
{
    /// <summary>
    /// The device brands the guides tell apart (BrandTool.GetBrand).
    /// </summary>
    public enum BrandEnum
    {
        Unknown,
        Samsung,
        Huawei,
        Google,
        Xiaomi,
        OnePlus,
        OPPO,
        Vivo,
        LG,
        Motorola,
        Sony
    }
}
