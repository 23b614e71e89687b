using Core.AndroidSupport.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace Core.AndroidSupport
{
    /// <summary>
    /// Windows plug-and-play lookups for Android USB devices (WMI Win32_PnPEntity).
    /// </summary>
    public static class UsbCore
    {
        /// <summary>
        /// Every PnP entity of the vendor (a "VID_xxxx" or bare "xxxx" id), with its service, status and the
        /// serial number (the last segment of the device id).
        /// </summary>
        public static List<UsbPnPEntityInfo> GetAllAndroidPnPEntitiesList(string vid)
        {
            var list = new List<UsbPnPEntityInfo>();
            if (string.IsNullOrEmpty(vid))
                return list;
            string vendor = vid.ToUpper().StartsWith("VID_") ? vid.ToUpper() : "VID_" + vid.ToUpper();
            try
            {
                using (var searcher = new ManagementObjectSearcher($"SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE '%{vendor.Replace("'", "")}%'"))
                {
                    foreach (ManagementObject entity in searcher.Get())
                    {
                        string id = entity["PNPDeviceID"]?.ToString() ?? "";
                        string[] parts = id.Split('\\');
                        list.Add(new UsbPnPEntityInfo
                        {
                            PNPDeviceID = id,
                            Caption = entity["Caption"]?.ToString(),
                            Name = entity["Name"]?.ToString(),
                            Description = entity["Description"]?.ToString(),
                            Service = entity["Service"]?.ToString(),
                            Status = entity["Status"]?.ToString(),
                            VPid = parts.Length > 1 ? string.Join("&", parts[1].Split('&').Take(2)) : null,
                            SerialNumber = parts.Length > 2 ? parts[parts.Length - 1] : null,
                            ClassGuid = Guid.TryParse(entity["ClassGuid"]?.ToString(), out Guid guid) ? guid : Guid.Empty
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Enumerate USB entities failed: " + ex.Message);
            }
            return list;
        }

        /// <summary>
        /// Removes the device node so Windows installs its driver again (pnputil).
        /// </summary>
        public static bool UninstallDevice(string pnpDeviceId)
        {
            try
            {
                using (Process process = Process.Start(new ProcessStartInfo("pnputil.exe", $"/remove-device \"{pnpDeviceId?.Replace("\"", "")}\"") { UseShellExecute = false, CreateNoWindow = true }))
                {
                    process.WaitForExit(30000);
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Uninstall USB device failed: " + ex.Message);
                return false;
            }
        }
    }
}
