/*
 * Checks the state of USB interface drivers and installs a bundled Android driver. Check runs the
 * same WQL device query as GetUsbDevices and looks for a composite-device interface whose Status
 * is "Error". InstallDriver writes an installer executable and an architecture-specific driver zip
 * out of embedded resources and unpacks the zip. It then runs the installer on the first .inf
 * found, elevated if needed, and deletes everything it extracted.
 */
using System;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.IO;
using Utilities.Extensions;
using Utilities.ZIP;
using Utilities.FileOperation;

namespace Core.AndroidConnect.New.Driver
{
    public class DriverService
    {
        /// <summary>
        /// Returns true when the query failed or no interface is in error. The first interface in
        /// error decides the result: true if its Caption is "HDB Interface", otherwise false. For
        /// example, an errored "ADB Interface" returns false at once, even if a later entry would
        /// have matched.
        /// </summary>
        public bool Check()
        {
            ManagementObjectCollection collection = GetManagementObjectCollection(GetQueryPNPString(0, 0, Guid.Empty));
            if (collection != null)
            {
                foreach (var item in collection)
                {
                    // Only IDs with an "&MI_nn" interface suffix and upper-case hex IDs match, so
                    // whole-device entries are skipped.
                    if (Regex.Match(item["PNPDeviceID"] as string, @"VID_[0-9|A-F]{4}&PID_[0-9|A-F]{4}&MI_[0-9]{2}").Success)
                    {
                        foreach (PropertyData propertyData in item.Properties)
                        {
                            if (propertyData.Value != null
                                && propertyData.Name.Equals("Status")
                                && propertyData.Value.Equals("Error"))
                            {
                                if (item.Properties["Caption"].Value.ToString().Equals("HDB Interface"))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        public bool InstallDriver()
        {
            bool isInstalled = false;
            // An existing installer file is reused; either way it is deleted at the end.
            string setupFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AndroidDriverInstall.exe");
            if (!File.Exists(setupFile))
            {
                ResourceTool.ReleaseResource("AndroidDriverInstall.exe", setupFile);
            }
            // On 64-bit Windows this asks for "driver.android_x64.zip", which ResourceTool looks
            // up with its namespace prefix.
            string sourceName = "driver." + (Environment.Is64BitOperatingSystem ? "android_x64.zip" : "android_x32.zip");
            string AppDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Driver");
            DirectoryInfo directoryInfo = new DirectoryInfo(AppDirectory);
            // Create does nothing if the folder already exists.
            directoryInfo.Create();
            string zipFilePath = AppDirectory.Combine("driver.zip");
            ResourceTool.ReleaseResource(sourceName, zipFilePath);
            var AndroidDirectory = AppDirectory.Combine("driver");
            new FolderToPackTool().Extration(zipFilePath, AndroidDirectory, OperationInType.All);

            // Only the top level of the extracted folder is searched, and the extension test
            // ignores case.
            string infPath = Directory.GetFiles(AndroidDirectory).ToList().FirstOrDefault(x => x.ToLower().EndsWith(".inf"));
            if (!infPath.IsNullOrEmpty())
            {
                // The installer gets the .inf path as its argument and runs with elevation
                // requested. Only exit code 1024 counts as installed, so the -1000 that
                // ProcessTool returns on a launch exception means failure.
                int exitCode = ProcessTool.RunProcessWidthExitCode(setupFile, infPath, true);
                System.Diagnostics.Trace.TraceInformation("install adb driver result: " + exitCode);
                isInstalled = (exitCode == 1024);
            }
            else
            {
                System.Diagnostics.Trace.TraceWarning("can not find android driver file(.inf)");
            }
            // Cleanup happens whether or not the install succeeded.
            DirectoryTool.DeleteFolder(AppDirectory);
            FileTool.DeleteFile(setupFile);
            return isInstalled;
        }

        /// <summary>
        /// Returns null instead of throwing when the query fails.
        /// </summary>
        private ManagementObjectCollection GetManagementObjectCollection(string queryString)
        {
            ManagementObjectCollection objCol = null;
            try
            {
                objCol = new ManagementObjectSearcher(queryString).Get();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("get ManagementObjectCollection of <" + queryString + "> failed: " + e.Message);
            }
            return objCol;
        }

        /// <summary>
        /// Zero IDs become four-character LIKE wildcards, and "[_]" matches a literal underscore.
        /// For example, product 0x6860 with vendor 0 gives "'%VID[_]____&amp;PID[_]6860%'".
        /// </summary>
        private string GetQueryPNPString(UInt16 vendorID, UInt16 productID, Guid classGuid)
        {
            string idString;
            if (vendorID == 0)
            {
                if (productID == 0)
                {
                    idString = "'%VID[_]____&PID[_]____%'";
                }
                else
                {
                    idString = "'%VID[_]____&PID[_]" + productID.ToString("X4") + "%'";
                }
            }
            else
            {
                if (productID == 0)
                {
                    idString = "'%VID[_]" + vendorID.ToString("X4") + "&PID[_]____%'";
                }
                else
                {
                    idString = "'%VID[_]" + vendorID.ToString("X4") + "&PID[_]" + productID.ToString("X4") + "%'";
                }
            }

            string queryString;
            if (classGuid == Guid.Empty)
            {
                queryString = "SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE" + idString;
            }
            else
            {
                queryString = "SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE" + idString
                    + " AND ClassGuid='" + classGuid.ToString("B") + "'";
            }
            return queryString;
        }
    }
}
