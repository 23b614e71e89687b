using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;

namespace Utilities.ProcessOperation
{
    public static class ProcessTool
    {
        /// <summary>
        /// Starts the program without waiting for it; with isUseAdmin it asks for administrator rights
        /// ("runas") unless the process already has them. Failures go to error.
        /// </summary>
        public static bool RunProgress(string startupExePath, string argument, bool isUseAdmin, Action<Exception> error = null)
        {
            try
            {
                var start = new ProcessStartInfo(startupExePath, argument)
                {
                    UseShellExecute = true,
                    WorkingDirectory = Path.GetDirectoryName(startupExePath)
                };
                if (isUseAdmin && !new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                    start.Verb = "runas";
                Process.Start(start);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("run <" + startupExePath + "> exception: " + ex.Message);
                error?.Invoke(ex);
                return false;
            }
        }
    }
}
