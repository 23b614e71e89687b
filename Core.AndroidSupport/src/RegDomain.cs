/*
 * Two internal enums that name Windows registry root keys and registry value types, each numbered
 * from zero.
 */
using System;

namespace Core.AndroidSupport
{
    /// <summary>
    /// 注册表根项
    /// </summary>
    internal enum RegDomain
    {
        ClassesRoot = 0,
        CurrentUser = 1,
        LocalMachine = 2,
        User = 3,
        CurrentConfig = 4,
        DynDa = 5,
        PerformanceData = 6
    }

    /// <summary>
    /// 注册表值类型
    /// </summary>
    internal enum RegValueKind
    {
        /// <summary>
        /// Unknown is zero, so a default-initialized RegValueKind reads as Unknown.
        /// </summary>
        Unknown = 0,
        String = 1,
        ExpandString = 2,
        Binary = 3,
        DWord = 4,
        MultiString = 5,
        QWord = 6
    }
}
