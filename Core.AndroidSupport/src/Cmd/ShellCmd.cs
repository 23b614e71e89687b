/*
 * Runs external command-line tools as hidden child processes. AsyncCmdExcute starts a tool and
 * raises cmdResultEvent for each non-empty line it writes to standard output. SyncCmdExcute runs
 * adb from the startup folder with the given arguments and returns its whole standard output.
 * GetStartupPath decides where adb is looked for.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Core.AndroidSupport.ApkTool;

namespace Core.AndroidSupport.Cmd
{
    public sealed class ShellCmd
    {

        public delegate void CmdResultEventHandler(string cmdResult);

        /// <summary>
        /// Raised once per non-empty output line from a process started by AsyncCmdExcute.
        /// DataReceived callbacks arrive on a thread-pool thread, so subscribers that touch UI must
        /// marshal.
        /// </summary>
        public event CmdResultEventHandler cmdResultEvent;

        private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Null data marks the end of the stream and empty lines are dropped, so subscribers
            // never see either.
            if (!String.IsNullOrEmpty(e.Data))
            {
                string Cmd_Result = e.Data;
                if (cmdResultEvent != null)
                    cmdResultEvent(Cmd_Result);
            }
        }

        private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.Data))
            {
                Trace.TraceInformation(e.Data);
            }
        }

        public void AsyncCmdExcute(string filename, string paramsStr)
        {
            // The Process is not disposed here: that would close its output while the tool still writes.
            Process myprocess = new Process();
            myprocess.StartInfo.FileName = filename;
            myprocess.StartInfo.Arguments = paramsStr;
            myprocess.StartInfo.UseShellExecute = false;
            myprocess.StartInfo.CreateNoWindow = true;
            myprocess.StartInfo.RedirectStandardOutput = true;
            myprocess.OutputDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
            myprocess.ErrorDataReceived += new DataReceivedEventHandler(process_ErrorDataReceived);
            myprocess.StartInfo.WorkingDirectory = AaptHelper.GetStartupPath();
            myprocess.Start();
            // Returns as soon as the process starts. Lines arrive later through
            // process_OutputDataReceived, and nothing here waits for the process to exit.
            myprocess.BeginOutputReadLine();
        }

        public string SyncCmdExcute(string paramsStr)
        {
            // adb is resolved with this class's own GetStartupPath. The working directory below
            // comes from AaptHelper.GetStartupPath, which lacks the BaseDirectory fallback.
            string adbFullPath = Path.Combine(GetStartupPath(), "adb.exe");
            string strOutput = "";
            try
            {
                Process myprocess = new Process()
                {
                    StartInfo =
                    {
                        FileName = adbFullPath,
                        Arguments = paramsStr,
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        RedirectStandardError = true,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        WorkingDirectory = AaptHelper.GetStartupPath()
                    }
                };
                myprocess.Start();
                // stderr is read in the background while stdout is read, so neither pipe can
                // fill and block this call.
                var errorTask = myprocess.StandardError.ReadToEndAsync();
                strOutput = myprocess.StandardOutput.ReadToEnd();
                // The stderr text is read only to drain the pipe, so the result contains standard
                // output alone. Any exception yields what was read so far.
                string strErrorMsg = errorTask.Result;
                myprocess.WaitForExit();
                myprocess.Close();
            }
            catch (Exception)
            {

            }
            return strOutput;
        }

        /// <summary>
        /// Tries, in order, a non-empty ToolsFolder, Application.StartupPath and the app domain
        /// base directory, swallowing errors. Returns an empty string when all three fail.
        /// </summary>
        public static string GetStartupPath()
        {
            if (!string.IsNullOrEmpty(AdbTool.CommonHelper.ToolsFolder))
                return AdbTool.CommonHelper.ToolsFolder;
            string startupPath = "";
            try
            {
                startupPath = Application.StartupPath;
            }
            catch
            {
            }
            if (string.IsNullOrEmpty(startupPath))
            {
                try
                {
                    startupPath = AppDomain.CurrentDomain.BaseDirectory;
                }
                catch
                {
                }
            }
            return startupPath;
        }
    }
}
