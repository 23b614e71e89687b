using System;

namespace Core.AndroidSupport.Enum
{
    /// <summary>
    /// 文档类型
    /// </summary>
    public enum HttpDocumentMIME
    {
        /// <summary>
        ///所有文档类型
        /// </summary>
        ALL = 0,
        /// <summary>
        /// 音频类型
        /// </summary>
        iBooks = 1,
        /// <summary>
        /// 文档
        /// </summary>
        Document = 2,
        /// <summary>
        /// 是压缩文档
        /// </summary>
        Compressed = 3
    }
}
