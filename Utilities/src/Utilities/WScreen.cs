/*
 * Wraps each Windows Forms Screen with that monitor's own DPI scale. It exposes the bounds both in
 * physical pixels and divided by the primary monitor's scale. GetAllScreens pairs every Screen
 * with a ScreenMode built by GetMonitors and matches the two by device name. GetMonitors
 * enumerates monitor handles natively, then reads each monitor's DPI and device name. The scaled
 * properties divide by PrimaryScale, read again on every access, and never by the screen's own
 * Scale, which only ToScreenValue uses. Each static lookup rebuilds the full screen list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Reflection;
using System.Security.Policy;
using Utilities.Win32;
using Utilities.Win32.Enums;


namespace Utilities
{

    public class WScreen
    {
        public Screen Screen { get; private set; }

        public string Name { get => Screen.DeviceName; }

        /// <summary>
        /// Divides by the primary monitor's scale and then truncates. For example, a
        /// 3840-pixel-wide screen with the primary at 144 DPI (scale 1.5) gives 2560.
        /// </summary>
        public int Width => (int)FromScreenValue(Screen.Bounds.Width);

        public int Height => (int)FromScreenValue(Screen.Bounds.Height);


        public int Left => (int)FromScreenValue(Screen.Bounds.X);

        public int Top => (int)FromScreenValue(Screen.Bounds.Y);

        public int Right => (int)FromScreenValue(Screen.Bounds.Right);

        public int Bottom => (int)FromScreenValue(Screen.Bounds.Bottom);

        public Rect Rect => new Rect(Left, Top, Width, Height);

        /// <summary>
        /// This monitor's DPI divided by 96, set once when the wrapper is built.
        /// </summary>
        public double Scale { get; private set; }

        //屏幕为物理大小

        public int PhysicalWidth => Screen.Bounds.Width;

        public int PhysicalHeight => Screen.Bounds.Height;


        public int PhysicalLeft => Screen.Bounds.X;

        public int PhysicalTop => Screen.Bounds.Y;


        public int PhysicalRight => Screen.Bounds.Right;

        public int PhysicalBottom => Screen.Bounds.Bottom;

        public Rect PhysicalRect => new Rect(PhysicalLeft, PhysicalTop, PhysicalWidth, PhysicalHeight);


        //当前主屏物理缩放 （wpf不会处理副屏缩放）
        public static double PrimaryScale
        {
            get
            {
                // DpiX is a non-public static property, so it is read through reflection. At 120
                // DPI this returns 1.25.
                int dpiX = (int)typeof(SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                return dpiX / 96.0;
            }
        }

        /// <summary>
        /// 缩放之后整个虚拟屏幕尺寸
        /// </summary>
        public static Rectangle AllScreenBounds {
            get {
                // The union is taken over the scaled edges, so the width is the largest Right
                // minus the smallest Left.
                var screens = WScreen.GetAllScreens();
                var left = screens.Min(p => p.Left);
                var top = screens.Min(p => p.Top);
                var right = screens.Max(p => p.Right);
                var bottom = screens.Max(p => p.Bottom);
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// 未缩放之后整个虚拟屏幕尺寸
        /// </summary>
        public static Rectangle AllPhysicalScreenBounds
        {
            get
            {
                var screens = WScreen.GetAllScreens();
                var left = screens.Min(p => p.PhysicalLeft);
                var top = screens.Min(p => p.PhysicalTop);
                var right = screens.Max(p => p.PhysicalRight);
                var bottom = screens.Max(p => p.PhysicalBottom);
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// Instances come only from GetAllScreens, which always sets Screen and Scale together.
        /// </summary>
        private WScreen()
        {
        }

        public static List<WScreen> GetAllScreens() {
            List<WScreen> screens = new List<WScreen>();

            var allscreens = Screen.AllScreens;
            var newScreens = GetMonitors();

            foreach (var item in allscreens)
            {
                // First throws if no enumerated monitor carries the same device name, for example
                // when GetMonitors returned fewer entries or left a Name unset.
                var newScreen = newScreens.First(p => p.Name == item.DeviceName);
                var screen = new WScreen() { Screen = item, Scale = newScreen.Scale };
                screens.Add(screen);
            }

            return screens;
        }

        static List<ScreenMode> GetMonitors()
        {
            List<ScreenMode> screens = new List<ScreenMode>();
            try
            {
                // The callback runs once per monitor during this call and appends the handle and
                // the bounds read from the native RECT. Returning true lets the enumeration
                // continue.
                NativeSharedMethods.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero,
                    delegate (IntPtr hMonitor, IntPtr hdcMonitor, IntPtr lprcMonitor, IntPtr dwData)
                    {
						NativeSharedMethods.RECT rect = (NativeSharedMethods.RECT)Marshal.PtrToStructure(lprcMonitor, typeof(NativeSharedMethods.RECT));
                        ScreenMode screen = new ScreenMode();
                        screen.Monitor = hMonitor;
                        screen.Bounds = new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
                        screens.Add(screen);
                        return true;
                    }, IntPtr.Zero);
            }
            catch (Exception e)
            {
                // The failure is only written to the console, and any monitors added before it are
                // kept.
                Console.WriteLine(e.ToString());
            }

            foreach (var screen in screens)
            {
                uint dpix, dpiy;//获取dpi缩放
                // GetDpiForMonitor is called only on a reported major version of 10 or higher.
                // Otherwise every monitor is treated as 96 DPI, which is scale 1.0.
                if (Environment.OSVersion.Version.Major >= 10)
                {
                    NativeSharedMethods.GetDpiForMonitor(screen.Monitor, MonitorDpiType.MdtDefault, out dpix, out dpiy);
                }
                else
                {
                    dpix = dpiy = 96;
                }
                // Only the horizontal DPI is used; for example, 144 / 96 gives 1.5.
                screen.Scale = dpix / 96.0;

				NativeSharedMethods.MonitorInfoEx mi = new NativeSharedMethods.MonitorInfoEx();
				if (NativeSharedMethods.GetMonitorInfo(new HandleRef(null, screen.Monitor), mi))
				{
					// szDevice is a fixed character buffer, so its padding NULs are stripped to
					// make it comparable with Screen.DeviceName. If GetMonitorInfo fails, Name
					// stays null.
					screen.Name = new String(mi.szDevice).Replace("\0", "");
				}
            }
            return screens;
        }

        public bool HitTest(int left, int top, int width, int height)
        {
            // True only when the whole rectangle lies inside the physical Bounds. The arguments
            // are taken as physical pixels, not scaled units.
            return Screen.Bounds.Contains(new Rectangle(left, top, width, height));
        }

        /// <summary>
        /// Screen尺寸 -> Wpf尺寸
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double FromScreenValue(double value)
        {
            // For example, 1920 with the primary at scale 1.25 becomes 1536.
            value /= PrimaryScale;
            return value;
        }

        /// <summary>
        /// Wpf尺寸 -> Screen尺寸
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public double ToScreenValue(double value)
        {
            // Multiplying by the primary scale undoes FromScreenValue, and then the value is
            // divided by this screen's own Scale. With the primary at 1.5 and this screen at 1.0,
            // 100 becomes 150. With both at 1.5, it stays 100.
            value *= PrimaryScale;
            //和本身的dpi缩放有关
            value *= 1 / Scale;
            return value;
        }

        /// <summary>
        /// 根据窗口句柄获取WScreen
        /// </summary>
        public static WScreen FromWindow(System.Windows.Window window)
        {
            var hwndsource = new WindowInteropHelper(window);
            // Delegates to the handle overload using the window's Win32 handle.
            return FromWindow(hwndsource.Handle);
        }
        public static WScreen FromWindow(IntPtr hwnd)
        {
            var screen = Screen.FromHandle(hwnd);
            // Screen.FromHandle picks the monitor holding the largest part of the window. The list
            // is then rebuilt to attach that monitor's Scale.
            return WScreen.GetAllScreens().First(p => p.Name == screen.DeviceName);
        }

        /// <summary>
        /// 获取指定坐标的WScreen
        /// </summary>
        public static WScreen FromPoint(System.Windows.Point point)
        {
            // The point is truncated to integers and passed to Screen.FromPoint as physical screen
            // coordinates.
            var screen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)point.X, (int)point.Y));
            return WScreen.GetAllScreens().First(p => p.Name == screen.DeviceName);
        }

    }

    /// <summary>
    /// Filled by GetMonitors in two passes: enumeration sets Monitor and Bounds, and the second
    /// loop sets Scale and Name.
    /// </summary>
    class ScreenMode
    {
        public IntPtr Monitor { get; set; }

        public Rectangle Bounds { get; set; }

        public double Scale { get; set; }

        public string Name { get; set; }
    }
}
