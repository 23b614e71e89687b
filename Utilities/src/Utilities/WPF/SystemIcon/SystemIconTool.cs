using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Utilities.WPF.SystemIcon
{
    /// <summary>
    /// The shell's small icons for a file type (by extension) and for a folder, cached per extension.
    /// </summary>
    public class SystemIconTool
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        private static readonly Lazy<SystemIconTool> _instance = new Lazy<SystemIconTool>(() => new SystemIconTool());
        private readonly ConcurrentDictionary<string, ImageSource> _cache = new ConcurrentDictionary<string, ImageSource>(StringComparer.OrdinalIgnoreCase);

        public static SystemIconTool Instance => _instance.Value;

        public ImageSource GetFileIcon(string fileName, ImageSource defaultIcon)
        {
            string extension = Path.GetExtension(fileName ?? string.Empty);
            if (string.IsNullOrEmpty(extension))
                return defaultIcon;
            return _cache.GetOrAdd(extension, e => GetIcon("file" + e, FILE_ATTRIBUTE_NORMAL)) ?? defaultIcon;
        }

        public ImageSource GetFolderIcon()
        {
            return _cache.GetOrAdd("\\folder", e => GetIcon("folder", FILE_ATTRIBUTE_DIRECTORY));
        }

        private static ImageSource GetIcon(string path, uint attributes)
        {
            var info = new SHFILEINFO();
            try
            {
                if (SHGetFileInfo(path, attributes, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES) == IntPtr.Zero || info.hIcon == IntPtr.Zero)
                    return null;
                var source = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                source.Freeze();
                return source;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (info.hIcon != IntPtr.Zero)
                    DestroyIcon(info.hIcon);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
    }
}
