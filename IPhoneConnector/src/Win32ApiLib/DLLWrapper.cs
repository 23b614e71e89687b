using System;
using System.Runtime.InteropServices;

namespace Win32ApiLib
{
    /// <summary>
    /// Loads a native library and finds an exported symbol in it (kernel32's LoadLibrary and GetProcAddress).
    /// </summary>
    public static class DLLWrapper
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int LoadLibrary(string fileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr GetFunctionAddress(int module, string name);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        public static extern bool FreeLibrary(int module);
    }
}
