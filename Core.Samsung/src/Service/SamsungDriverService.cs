using System;
using System.Diagnostics;
using System.IO;

namespace Core.Samsung.Service
{
    // Written from its caller (Core.AndroidConnect.New DeviceInsert, download mode VID_04E8&PID_685D):
    // the Samsung USB driver is looked up in and added to the Windows driver store with pnputil.
    public class SamsungDriverService
    {
        public bool CheckInstallDriver()
        {
            return PnpUtil("/enum-drivers").IndexOf("SAMSUNG", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        // The driver package (.inf files) is taken from the folder "SamsungDriver" beside the program.
        public bool InstallDriver()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SamsungDriver");
            if (!Directory.Exists(folder))
            {
                Trace.TraceWarning("samsung driver folder not found: " + folder);
                return false;
            }
            PnpUtil("/add-driver \"" + Path.Combine(folder, "*.inf") + "\" /subdirs /install");
            return CheckInstallDriver();
        }

        internal static string PnpUtil(string arguments)
        {
            try
            {
                var info = new ProcessStartInfo("pnputil.exe", arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return output;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("pnputil " + arguments + " failed: " + e.Message);
                return string.Empty;
            }
        }
    }
}
