/*
 * Runs the aapt tool in badging-dump mode and returns what it prints to standard output. The tool
 * is looked up in the tools folder, or in the application startup folder when no tools folder is
 * set. If the tool or the given apk is missing, or the process fails, the result is an empty
 * string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Core.AndroidSupport.ApkTool
{
    public class AaptHelper
    {
        const string aaptName = "aapt.exe";
        static string command_dumpapk = @"dump badging {0}";

        /// <summary>
        /// Holds the last run's standard error text, or its standard output when nothing was
        /// written to stderr.
        /// </summary>
        static string errorCode = "";
        public static string GetApkDetailes(string apkfullPath)
        {
            string aaptFullPath = getLocationAaptPath();
            // Both the tool and the apk path must exist. Otherwise the empty result tells
            // ApkHelper there is no data.
            if (!string.IsNullOrEmpty(aaptFullPath) && File.Exists(apkfullPath))
            {
                return startaaptcmd(aaptFullPath, string.Format(command_dumpapk, "imobieservice.apk"));
            }

            return "";
        }

        private static string startaaptcmd(string fullpath, string argument)
        {
            string strOutput = "";
            try
            {
                Process myprocess = new Process()
                {
                    StartInfo =
                    {
                        FileName = fullpath,
                        Arguments = argument,
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        RedirectStandardError = true,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        WorkingDirectory = Path.GetDirectoryName(fullpath)
                    }
                };
                myprocess.Start();
                // Reading stderr in the background keeps its pipe from filling while stdout is
                // read to the end.
                var errorTask = myprocess.StandardError.ReadToEndAsync();
                strOutput = myprocess.StandardOutput.ReadToEnd();
                errorCode = errorTask.Result;
                if (string.IsNullOrEmpty(errorCode))
                {
                    errorCode = strOutput;
                }
                myprocess.WaitForExit();
                myprocess.Close();
            }
            catch (Exception)
            {

            }
            // Any failure to start or read the process is swallowed. strOutput is then returned as
            // read so far, which is empty if the start itself failed.
            return strOutput;
        }

        private static string getLocationAaptPath()
        {
            string aaptFullPath = "";
            string startupPath = GetStartupPath();
            if (!string.IsNullOrEmpty(startupPath))
            {
                aaptFullPath = Path.Combine(startupPath, aaptName);
                if (!File.Exists(aaptFullPath))
                {
                    Trace.TraceInformation("aapt file not exist!");
                    aaptFullPath = "";
                }
            }
            return aaptFullPath;
        }

        public static string GetStartupPath()
        {
            // A non-empty ToolsFolder takes priority. Otherwise Application.StartupPath is used,
            // and an exception there yields an empty string.
            if (!string.IsNullOrEmpty(AdbTool.CommonHelper.ToolsFolder))
                return AdbTool.CommonHelper.ToolsFolder;
            string startupPath = "";
            try
            {
                startupPath = Application.StartupPath;
            }
            catch (Exception)
            {

            }
            return startupPath;
        }
    }
}
