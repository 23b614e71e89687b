namespace Utilities.RegistryOperation
{
    /// <summary>
    /// Values are implicit from 0 in declaration order. Inserting or reordering members shifts
    /// every later number.
    /// </summary>
    public enum RegDomain
    {
        /// <summary>
        /// HKEY_CLASSES_ROOT 主键
        /// </summary>
        ClassesRoot,
        /// <summary>
        /// HKEY_CURRENT_USER 主键
        /// </summary>
        CurrentUser,
        /// <summary>
        /// HKEY_LOCAL_MACHINE 主键
        /// </summary>
        LocalMachine,
        /// <summary>
        /// HKEY_USERS 主键
        /// </summary>
        User,
        /// <summary>
        /// HKEY_CURRENT_CONFIG 主键
        /// </summary>
        CurrentConfig,
        /// <summary>
        /// HKEY_DYN_DATA 主键
        /// </summary>
        DynDa,
        /// <summary>
        /// HKEY_PERFORMANCE_DATA 主键
        /// </summary>
        PerformanceData
    }
}
