/*
 * Drives a flash through the native SS_DL.dll exports. On load, the window creates and initializes
 * the library, sets the reboot and erase options, hands over the paths from Config and starts the
 * download. A window-procedure hook watches device-change messages and ends the download when a
 * tracked device leaves. Two window messages from outside WPF report total and current sizes to
 * the console.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Flash.Shell
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Imports without an explicit CallingConvention use the platform default, while the rest
        /// are Cdecl, so each declaration must match its native export.
        /// </summary>
        [DllImport("SS_DL.dll", EntryPoint = "Odin_Create")]
        public static extern bool Odin_Create();

        [DllImport("SS_DL.dll", EntryPoint = "Odin_Destroy")]
        public static extern bool Odin_Destroy();

        [DllImport("SS_DL.dll", EntryPoint = "Odin_EndDownload")]
        public static extern bool Odin_EndDownload();

        [DllImport("SS_DL.dll", EntryPoint = "Odin_Init")]
        public static extern bool Odin_Init();

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_EnableMD5Check")]
        public static extern bool Odin_EnableMD5Check(int a1);

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_SetOption")]
        public static extern bool Odin_SetOption(int a1, int a2, int a3, int a4);

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_SetOptionReboot")]
        public static extern bool Odin_SetOptionReboot(int a1);

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_SetOptionErase")]
        public static extern bool Odin_SetOptionErase(int a1);

        /// <summary>
        /// Each StringBuilder is marshalled as a wide string, and a null builder is passed as a
        /// null pointer.
        /// </summary>
        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_SetBinaryPath")]
        public static extern bool Odin_SetBinaryPath([MarshalAs(UnmanagedType.LPWStr)] StringBuilder Src, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder a2, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder a3, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder a4);

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_SetExtraBinaryPath")]
        public static extern bool Odin_SetExtraBinaryPath([MarshalAs(UnmanagedType.LPWStr)] StringBuilder Src);

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_StartDownload")]
        public static extern int Odin_StartDownload(int a1, int a2);

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_StartMultiDownload")]
        public static extern int Odin_StartMultiDownload(int a1, int a2);

        [DllImport("SS_DL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "Odin_SetDumpPath")]
        public static extern bool Odin_SetDumpPath([MarshalAs(UnmanagedType.LPWStr)] StringBuilder Src);

        /// <summary>
        /// Keyed by the lParam text of device-change messages; the value records whether the latest
        /// wParam was 0x8000, and a key is removed as soon as that is false.
        /// </summary>
        Dictionary<string, bool> devices = new Dictionary<string, bool>();

        public MainWindow()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The HwndSource only exists once the window handle is created, so the hook is added
            // here rather than in the constructor.
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(new HwndSourceHook(WndProc));
        }

        private double _totalSize;

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {

            switch (msg)
            {
                // WM_DEVICECHANGE; a device removal ends the running download, while an arrival or
                // a change message with a zero lParam does not.
                case 0x0219://设备变化事件 
                    if (lParam.ToString() != "0")
                    {
                        if (!devices.ContainsKey(lParam.ToString()))
                            devices.Add(lParam.ToString(), wParam.ToInt32() == 0x8000);
                        else
                        {
                            devices[lParam.ToString()] = wParam.ToInt32() == 0x8000;
                        }
                        // Example: lParam 1234 with wParam 0x8000 stores true and keeps the entry;
                        // a later message for 1234 with any other wParam stores false, removes the
                        // entry and ends the download.
                        if (!devices[lParam.ToString()])
                        {
                            devices.Remove(lParam.ToString());
                            Odin_EndDownload();
                        }
                    }
                    break;
                case 4024:
                    string str1 = lParam.ToString();
                    // lParam's decimal text is parsed back into a number; the value is stored but
                    // only logged.
                    _totalSize = double.Parse(str1);
                    Console.WriteLine($"MaxSize->{_totalSize}");
                    break;
                case 4026:
                    string str2 = lParam.ToString();
                    Console.WriteLine($"CurrentSize->{str2}");
                    break;
                default:
                    break;
            }
            // Returning zero with handled left false lets WPF keep processing every message.
            return IntPtr.Zero;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Create and Init come before any option call, and the reboot and erase options are
            // set before StartFlash starts the download.
            Odin_Create();
            Odin_Init();
            Odin_SetOptionReboot(1);
            Odin_SetOptionErase(0);

 
            Trace.TraceInformation($"Start Flash ROM {Config.pda}");

            StartFlash(Config.pda, Config.bootloader, Config.cp, Config.csc);
        }

        public void StartFlash(string AP,
            string BL,
            string CP,
            string CSC)
        {


            // The MD5 check is switched off before the paths are handed over.
            Odin_EnableMD5Check(0);

            // new StringBuilder(null) gives an empty builder, so a null path ends up with Length
            // 0.
            StringBuilder sb_AP = new StringBuilder(AP);
            StringBuilder sb_BL = new StringBuilder(BL);
            StringBuilder sb_CP = new StringBuilder(CP);
            StringBuilder sb_CSC = new StringBuilder(CSC);

            // An empty path is passed as null. For example, running with one argument passes AP
            // and three nulls.
            Odin_SetBinaryPath(sb_AP.Length == 0 ? null : sb_AP, sb_BL.Length == 0 ? null : sb_BL, sb_CP.Length == 0 ? null : sb_CP, sb_CSC.Length == 0 ? null : sb_CSC);

            // A non-empty AP path is passed a second time as the extra binary path.
            if (sb_AP.Length != 0)
                Odin_SetExtraBinaryPath(sb_AP);

            Odin_StartDownload(0, 0);

        }
    }
}
