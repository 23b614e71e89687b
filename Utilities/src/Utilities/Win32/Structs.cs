/*
 * Declares two things for Windows interop: values for SetWindowDisplayAffinity, and a COM
 * interface for the Windows Script Host shortcut object. The interface maps each property to a
 * fixed dispatch ID, so code can read or set a shortcut's target, arguments, icon, working
 * directory and window style and then write the file with Save.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;

// ReSharper disable InconsistentNaming
namespace Utilities.Win32
{

    /// <summary>用于SetWindowDisplayAffinity API</summary>
    public enum WindowDisplayAffinity : uint
    {
        /// <summary>
        /// WDA_EXCLUDEFROMCAPTURE (0x11) includes this 0x01 bit plus 0x10.
        /// </summary>
        WDA_MONITOR = 0x00000001,
        /// <summary>从所有捕获中排除内容(如snipping tool)，仅在Win10+中支持该选项(version 2004+)</summary>
        WDA_EXCLUDEFROMCAPTURE = 0x00000011,
        /// <summary>窗口的内容在任何屏幕捕捉中都是可见的。</summary>
        WDA_NONE = 0x00000000,
    }


}
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// ComImport and Guid bind this type to the existing COM interface, and TypeIdentifier lets it
    /// stand in for the same interface from another interop assembly.
    /// </summary>
    [ComImport]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [DefaultMember("FullName")]
    [TypeIdentifier]
    public interface IWshShortcut
    {
        /// <summary>
        /// Dispatch ID 0 is the COM default value, matching DefaultMember on the interface.
        /// </summary>
        [DispId(0)]
        string FullName { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Strings cross the COM boundary as BSTRs in both directions.
        /// </summary>
        [DispId(1000)]
        string Arguments { [DispId(1000), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1000), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1001)]
        string Description { [DispId(1001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1001), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1003)]
        string IconLocation { [DispId(1003), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1003), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1005)]
        string TargetPath { [DispId(1005), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1005), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1006)]
        int WindowStyle { [DispId(1006), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1006), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(1007)]
        string WorkingDirectory { [DispId(1007), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1007), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Setting properties changes only the in-memory shortcut; Save writes them to the .lnk
        /// file.
        /// </summary>
        [DispId(2001), MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
    }


}
