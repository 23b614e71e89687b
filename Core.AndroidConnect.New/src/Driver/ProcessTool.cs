/*
 * Helpers that run external programs and end processes by name, tracing failures instead of
 * throwing. One runner hides the window and returns captured standard output. The other uses shell
 * execution, can request elevation and returns the exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace Core.AndroidConnect.New.Driver
{
    internal static class ProcessTool
    {
        /// <summary>
        /// Standard error is read in the background while standard output is read, so neither
        /// pipe can fill and block the child.
        /// </summary>
        internal static string RunProcessWidthOutput(string startupExePath, string argument)
        {
            // Stays empty when the process cannot be started.
            string output = "";
            try
            {
                // Shell execution must be off for output redirection. The working directory is the
                // executable's own folder, so the program finds files placed next to it.
                Process process = new Process
                {
                    StartInfo =
                        {
                            FileName = startupExePath,
                            Arguments = argument,
                            UseShellExecute = false,
                            RedirectStandardInput = true,
                            RedirectStandardError = true,
                            RedirectStandardOutput = true,
                            CreateNoWindow = true,
                            WindowStyle = ProcessWindowStyle.Hidden,
                            WorkingDirectory = Path.GetDirectoryName(startupExePath)
                        }
                };
                process.Start();
                var errorTask = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd();
                // Blocks until standard error has been read to its end; any error text is traced,
                // not returned.
                string error = errorTask.Result;
                if (!string.IsNullOrEmpty(error))
                {
                    Trace.TraceError("run <" + startupExePath + "> return error: " + error);
                }
                process.WaitForExit();
                process.Close();
            }
            catch (Exception exception)
            {
                Trace.TraceError("run <" + startupExePath + "> exception: " + exception.Message);
            }
            return output;
        }

        /// <summary>
        /// Returns -1000 when starting or waiting throws, for example when the elevation prompt is
        /// declined.
        /// </summary>
        internal static int RunProcessWidthExitCode(string startupExePath, string argument, bool isUseAdmi)
        {
            int exitCode = -1000;
            try
            {
                Process process = new Process();
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                // The "runas" verb is added only when elevation is asked for and the current user
                // is not already an administrator.
                if (isUseAdmi && !principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    process.StartInfo.Verb = "runas";
                }

                process.StartInfo.FileName = startupExePath;
                process.StartInfo.Arguments = argument;
                // Shell execution is required for the "runas" verb to take effect.
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Exited += Cmd_Exited;
                process.Start();
                // Waits with no timeout, so the caller blocks until the installer ends.
                process.WaitForExit();
                exitCode = process.ExitCode;
                process.Close();
            }
            catch (Exception exception)
            {
                Trace.TraceError("run <" + startupExePath + "> exception: " + exception.Message);
            }
            return exitCode;
        }

        private static void Cmd_Exited(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns true when at least one process had that name and no Kill threw. If a Kill throws
        /// partway, earlier processes stay killed but false is returned. The name is given without
        /// its ".exe" extension.
        /// </summary>
        internal static bool EndProcess(string processName)
        {
            bool isSuccess = false;
            try
            {
                Process[] processList = Process.GetProcessesByName(processName);
                if (processList != null && processList.Count() > 0)
                {
                    foreach (var item in processList)
                    {
                        item.Kill();
                    }
                    isSuccess = true;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceWarning("end process <" + processName + "> failed: " + e.Message);
            }
            return isSuccess;
        }
    }
}
