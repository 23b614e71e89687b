using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;

namespace PartitionScan.API
{
    /// <summary>
    /// WinAPI程序集，用于实现和Windows API进行交互的功能
    /// </summary>
    public static class WinAPI
    {
        /// <summary>
        /// 一个函数，用于获取一个文件的句柄
        /// </summary>
        /// <param name="lpFileName">函数将创建或打开的文件的名称或设备的名称</param>
        /// <param name="dwDesiredAccess">对文件对象的访问类型（读取或写入）</param>
        /// <param name="dwShareMode">文件的共享模式</param>
        /// <param name="lpSecurityAttributes">指向SECURITY_ATTRIBUTES结构体的指针，该结构体确定返回的句柄是否可以由子进程继承</param>
        /// <param name="dwCreationDisposition">文件操作执行的动作</param>
        /// <param name="dwFlagsAndAttributes">带有文件属性和标志的IntPtr</param>
        /// <param name="hTemplateFile">具有GENERIC_READ访问权限的模板文件的IntPtr</param>
        /// <returns>创建后的文件句柄</returns>

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeFileHandle CreateFileA(
            [MarshalAs(UnmanagedType.LPStr)] string lpFileName,
            UInt32 dwDesiredAccess,
            UInt32 dwShareMode,
            IntPtr lpSecurityAttributes,
            UInt32 dwCreationDisposition,
            UInt32 dwFlagsAndAttributes,
            IntPtr hTemplateFile
        );
    }
}
