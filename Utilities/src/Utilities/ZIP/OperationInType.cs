namespace Utilities.ZIP
{
    /// <summary>
    /// 解压输入类型 (same order as OperationOutType; All lets the extractor detect the format)
    /// </summary>
    public enum OperationInType
    {
        SevenZip,
        Zip,
        GZip,
        BZip2,
        Tar,
        XZ,
        All
    }
}
