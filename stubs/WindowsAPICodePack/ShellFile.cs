// Stands in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell): only ShellFile.FromFilePath
// and Thumbnail.LargeBitmapSource, which ask the Windows shell (IShellItemImageFactory) for a file's thumbnail.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile
    {
        private ShellFile(string path)
        {
            Thumbnail = new ShellThumbnail(path);
        }

        public ShellThumbnail Thumbnail { get; }

        public static ShellFile FromFilePath(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("The file does not exist.", path);
            return new ShellFile(System.IO.Path.GetFullPath(path));
        }
    }

    public class ShellThumbnail
    {
        private readonly string _path;

        internal ShellThumbnail(string path)
        {
            _path = path;
        }

        public BitmapSource LargeBitmapSource => GetBitmapSource(256);

        private BitmapSource GetBitmapSource(int size)
        {
            Guid iid = typeof(IShellItemImageFactory).GUID;
            Marshal.ThrowExceptionForHR(SHCreateItemFromParsingName(_path, IntPtr.Zero, ref iid, out IShellItemImageFactory factory));
            try
            {
                Marshal.ThrowExceptionForHR(factory.GetImage(new NativeSize { Width = size, Height = size }, 0, out IntPtr hBitmap));
                try
                {
                    var source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    source.Freeze();
                    return source;
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(factory);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeSize
        {
            public int Width;
            public int Height;
        }

        [ComImport]
        [Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            [PreserveSig]
            int GetImage(NativeSize size, int flags, out IntPtr phbm);
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = true)]
        private static extern int SHCreateItemFromParsingName(string path, IntPtr pbc, ref Guid riid, out IShellItemImageFactory factory);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
