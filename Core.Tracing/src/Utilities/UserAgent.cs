/*
 * Picks a fixed Opera user-agent string for the running Windows version. The major.minor version
 * from Environment.OSVersion is the map key. When it reads 6.2, WMI's Win32_OperatingSystem is
 * asked for the version, since that value can read 6.2 on later Windows releases, and a major of
 * 10 switches the key to 10.0.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Management;

namespace Core.Tracing.Utilities
{
    ///get operation system information in C# 
    internal class UserAgent
    {
        private const string WindowsXP = "5.1";
        private const string Windows2003 = "5.2";
        private const string Windows7 = "6.1";
        private const string Windows8 = "6.2";
        private const string Windows10 = "10.0";
        private const string Windows2000 = "5.0";
        private const string WindowsVista = "6.0";
        private Dictionary<string, string> winNTMap = new Dictionary<string, string>()
        {
            { "Other", "Opera/9.80 (Windows NT 4.0)"},
            { "5.0", "Opera/9.80 (Windows NT 5.0)"},
            { "5.1", "Opera/9.80 (Windows NT 5.1)"},
            { "5.2", "Opera/9.80 (Windows NT 5.2)"},
            { "6.1", "Opera/9.80 (Windows NT 6.1)"},
            { "6.0", "Opera/9.80 (Windows NT 6.0)"},
            { "6.2", "Opera/9.80 (Windows NT 6.2)"},
            { "10.0", "Opera/9.80 (Windows NT 10.0)"}
        };

        public string GetUserAgent()
        {
            string userAgent = "";
            // Every major below 5 shares the NT 4.0 string.
            if (Environment.OSVersion.Version.Major < 5)
            {
                return winNTMap["Other"];
            }

            string key = Environment.OSVersion.Version.Major.ToString() + "." + Environment.OSVersion.Version.Minor.ToString();
            key = SupportWin10(key);
            if (winNTMap.ContainsKey(key))
            {
                return winNTMap[key];
            }
            // A version absent from the map, such as 6.3, yields an empty string.
            return userAgent;
        }

        private string SupportWin10(string key)
        {
            if (key == Windows8)
            {
                // Example: WMI returns 10.0.19045, Version parses it with Major 10, and the key
                // becomes 10.0. If WMI fails it returns "" and the key stays 6.2.
                string winVer = GetOSInfo("Version");
                //try to get the os version.
                if (!string.IsNullOrEmpty(winVer))
                {
                    try
                    {
                        // A malformed version string throws here and is swallowed, leaving the key
                        // unchanged.
                        Version ver = new Version(winVer);
                        //迄今为止，win8的version均不以10开头。认为是win10及以上的系统
                        if (ver.Major == 10)
                        {
                            key = Windows10;
                        }
                    }
                    catch
                    {

                    }
                }
            }
            return key;
        }

        /// <summary>
        /// Reads the property from the first Win32_OperatingSystem instance only. A missing
        /// property or null value throws inside the loop, is logged, and leaves the result empty.
        /// </summary>
        private static string GetOSInfo(string key)
        {
            string osVer = "";
            try
            {
                ManagementClass mgOs = new ManagementClass("Win32_OperatingSystem");
                var instances = mgOs.GetInstances();
                if (instances != null)
                {
                    foreach (ManagementObject item in instances)
                    {
                        try
                        {
                            osVer = item[key].ToString();
                            break;
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(string.Format("GetOSInfo {0} Exception:{1}", key, ex.ToString()));
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(string.Format("GetOSInfo {0} Exception:{1}", key, ex.ToString()));
            }
            return osVer;
        }
    }
}
