/*
 * Brings another process's main window to the front. ShowWindowAsync with show-normal (1) displays
 * it, then SetForegroundWindow activates it; both act on Process.MainWindowHandle.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;  

namespace Project.Shell.Utilities
{
    class Win32API
    {
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        const int SW_SHOWNOMAL = 1;

        internal static void HandleRunningInstanceForeground(Process instance)
        {
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNOMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }
    }
}
