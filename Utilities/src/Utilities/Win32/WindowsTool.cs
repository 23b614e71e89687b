using System;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace Utilities.Win32
{
    public static class WindowsTool
    {
        /// <summary>
        /// An id of this machine: a hash of the processor, board and BIOS ids (isUseNewWay) or the volume
        /// serial of C:. Parts that cannot be read are left out; the machine name stands in when none can.
        /// </summary>
        public static string GetComputerCpuID(bool isUseNewWay = false)
        {
            var id = isUseNewWay
                ? GetWmiValue("Win32_Processor", "ProcessorId") + GetWmiValue("Win32_BaseBoard", "SerialNumber") + GetWmiValue("Win32_BIOS", "SerialNumber")
                : GetWmiValue("Win32_LogicalDisk", "VolumeSerialNumber");
            if (string.IsNullOrEmpty(id)) id = Environment.MachineName;
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(id)).Select(p => p.ToString("x2")));
        }

        /// <summary>
        /// A property of the operating system (Win32_OperatingSystem), e.g. "Version"; empty when it cannot be read.
        /// </summary>
        public static string GetOSInfo(string property)
        {
            return GetWmiValue("Win32_OperatingSystem", property);
        }

        public static void OpenInFolder(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            Process.Start("explorer.exe", System.IO.File.Exists(path) ? $"/select,\"{path}\"" : $"\"{path}\"");
        }

        /// <summary>
        /// Opens the folder with the named file in it selected; an empty name just opens the folder.
        /// </summary>
        public static void OpenInFolder(string folderPath, string fileName)
        {
            OpenInFolder(string.IsNullOrEmpty(fileName) ? folderPath : System.IO.Path.Combine(folderPath, fileName));
        }

        private static string GetWmiValue(string className, string property)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher($"SELECT {property} FROM {className}"))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        var value = item[property]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(value)) return value;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceWarning($"Read {className}.{property} failed: {e.Message}");
            }
            return "";
        }
    }
}
