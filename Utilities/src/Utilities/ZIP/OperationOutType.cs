using Utilities.Exceptions;

namespace Utilities.ZIP
{
    /// <summary>
    /// 操作结果输出类型
    /// </summary>
    public enum OperationOutType
    {
        /// <summary>
        /// sevenzip格式
        /// </summary>
        SevenZip,

        /// <summary>
        /// zip格式
        /// </summary>
        Zip,

        /// <summary>
        /// gzip格式
        /// </summary>
        GZip,

        /// <summary>
        /// bzip2格式
        /// </summary>
        BZip2,

        /// <summary>
        /// tar格式
        /// </summary>
        Tar,

        /// <summary>
        /// XZ格式
        /// </summary>
        XZ
    }
}
