/*
 * Launches the AdDriver.exe installer from the application's base folder and hands it one argument
 * string. The string is built from a vpid value, a driver choice and a window handle. getInstence
 * supplies one shared instance, OpenInstallDriverWindow builds the string, and
 * StartupDriverInstall checks that the file exists and starts the process. A missing file or a
 * failed start is written to Trace instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;

namespace Core.AndroidSupport.Driver
{
    public class InstallDriverTool
    {
        private static InstallDriverTool _instence;

        private bool _localInstall = true;
        public bool LocalInstall
        {
            get { return _localInstall; }
            set { _localInstall = value; }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static InstallDriverTool getInstence()
        {
            if (_instence == null)
            {
                _instence = new InstallDriverTool();
                return _instence;
            }
            else
            {
                return _instence;
            }
        }

        /// <summary>
        /// Builds "vpid;choice;handle;", where choice is "local" when isUniversal is set,
        /// "currency" when driverName is null or empty, and otherwise driverName lowercased and
        /// trimmed. Example: vpid "A", driverName " Foo " and handle 100 give "A;foo;100;".
        /// </summary>
        public void OpenInstallDriverWindow(IntPtr WindowIntPtr, string driverName, string vpid, bool isUniversal)
        {
            var InstallDriverArgument = new StringBuilder();

            InstallDriverArgument.Append(vpid);
            InstallDriverArgument.Append(";");

            if (isUniversal)
            {
                isUniversal = false;
                InstallDriverArgument.Append("local");
            }
            else
            {
                if (string.IsNullOrEmpty(driverName))
                {
                    InstallDriverArgument.Append("currency");
                }
                else
                {
                    InstallDriverArgument.Append(driverName.ToLower().Trim());
                }

            }
            InstallDriverArgument.Append(";");
            InstallDriverArgument.Append(WindowIntPtr.ToInt64());
            InstallDriverArgument.Append(";");

            StartupDriverInstall(InstallDriverArgument.ToString());

        }

        private static void StartupDriverInstall(string argument)
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            var strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdDriver.exe");

            // When the installer is absent, nothing is launched and the caller is not told.
            if (File.Exists(strPath) == false)
            {
                Trace.TraceInformation("not found driver install program.");
                return;
            }

            // Accounts in the Users role start the installer with the runas verb and the argument
            // string; in any other case it is started by path alone, without the argument string.
            if (principal.IsInRole(WindowsBuiltInRole.User))
            {
                var info = new ProcessStartInfo();

                info.FileName = strPath;
                info.Verb = "runas";
                info.Arguments = argument;
                try
                {
                    Process.Start(info);
                }
                catch (Exception ex)
                {
                    Trace.TraceInformation("Start driver install application Error, Exception:" + ex.Message);
                }
            }
            else
            {
                try
                {
                    Process.Start(strPath);
                }
                catch (Exception ex)
                {
                    Trace.TraceInformation("Start driver install application Error, Exception:" + ex.Message);
                }
            }
        }
    }
}
