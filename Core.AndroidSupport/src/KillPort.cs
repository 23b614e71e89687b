/*
 * Finds the process listening on a given TCP port and kills it. It runs netstat, then tasklist,
 * through a hidden cmd.exe, and parses their output in event handlers that write into instance
 * fields. SyncCmdExcute runs one command and waits up to three seconds. Each handler types "exit"
 * into cmd once it has found its line, so the wait can end early. The fields are reset at the
 * start of each FindADBPortProcess call and are shared by all calls on the instance.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Core.AndroidSupport
{
    public class KillPort
    {

        /// <summary>
        /// Set by the output handlers during SyncCmdExcute and read afterwards by
        /// FindADBPortProcess. progress is the cmd.exe process currently running.
        /// </summary>
        string processID = "";
        string processName = "";
        Process progress = null;
        private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Each netstat line containing "LISTENING" sets processID, and a later such line
            // overwrites an earlier one.
            if (!string.IsNullOrEmpty(e.Data) && e.Data.Contains("LISTENING"))
            {
                string[] processTabs = e.Data.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (processTabs != null && processTabs.Length > 0)
                {
                    processID = processTabs.Last();
                }
                if (progress != null)
                {
                    // Typing "exit" lets cmd.exe end before the three-second wait runs out.
                    progress.StandardInput.WriteLine("exit");
                }
                return;
            }
        }

        private void findprocess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Only lines with a run of four spaces count as tasklist rows. Their first token, the
            // image name such as "adb.exe", becomes processName.
            if (!string.IsNullOrEmpty(e.Data) && e.Data.Contains("    "))
            {
                string[] processTabs = e.Data.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (processTabs != null && processTabs.Length > 0)
                {
                    processName = processTabs.First();
                    if (progress != null)
                    {
                        progress.StandardInput.WriteLine("exit");
                    }
                }
            }
        }



        /// <summary>
        /// Returns "0000" for a non-numeric port, when nothing listens on it, or after a successful
        /// kill. Otherwise it returns the name of the listening process it could not kill.
        /// </summary>
        public string FindADBPortProcess(string adbPort)
        {

            string result = "0001";
            // Only digits pass, so the port text forms a fixed netstat and findstr pattern, for
            // example ":5037 ".
            if (string.IsNullOrEmpty(adbPort) || !adbPort.All(char.IsDigit))
            {
                return "0000";
            }
            this.processID = "";
            this.processName = "";
            // findstr matches the port only when it follows a colon and ends the address column.
            string cmd = string.Format("netstat -ano | findstr /C:\":{0} \"", adbPort);
            this.SyncCmdExcute(cmd, false);
            if (!string.IsNullOrEmpty(this.processID))
            {
                string cmd1 = string.Format("tasklist /FI \"PID eq {0}\" /NH", this.processID);
                this.SyncCmdExcute(cmd1, true);
                // Up to five attempts. KillProcess reports failure only when an exception occurs.
                for (int i = 0; i < 5; i++)
                {
                    if (this.KillProcess(processName.Trim()))
                    {
                        result = "0000";
                        break;
                    }
                }

                if (result != "0000")
                {
                    result = processName.Trim();
                }
            }
            else
            {
                result = "0000";
            }
            return result;
        }

        // 带有回调函数（同步）执行cmd命令
        private void SyncCmdExcute(string paramsStr, bool findProcess)
        {
            // Exceptions are swallowed, so a failed start leaves processID empty and
            // FindADBPortProcess returns "0000".
            try
            {

                progress = new Process();
                progress.StartInfo.CreateNoWindow = true;
                progress.StartInfo.FileName = "cmd.exe";
                progress.StartInfo.UseShellExecute = false;
                progress.StartInfo.RedirectStandardError = true;

                if (findProcess)
                {
                    progress.OutputDataReceived += this.findprocess_OutputDataReceived;
                }
                else
                {
                    progress.OutputDataReceived += this.process_OutputDataReceived;
                }

                progress.StartInfo.RedirectStandardInput = true;
                progress.StartInfo.RedirectStandardOutput = true;
                progress.Start();
                // The command goes to cmd.exe's standard input, and reading starts afterwards.
                // Lines then reach the handler chosen above.
                progress.StandardInput.WriteLine(paramsStr);
                progress.BeginOutputReadLine();
                // Waits at most 3000 ms. Output that arrives later is lost, because Close follows
                // in the finally block.
                progress.WaitForExit(3000);
                return;
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                if (progress != null)
                {
                    progress.Close();
                }
            }
        }


        /// <summary>
        /// Kills every process whose name contains, or is contained in, processName. "adb.exe"
        /// matches the process name "adb".
        /// </summary>
        public bool KillProcess(string processName)
        {
            bool flag = false;
            if (string.IsNullOrEmpty(processName))
            {
                return false;
            }
            try
            {
                var ps = from p in Process.GetProcesses() where processName.Contains(p.ProcessName) || p.ProcessName.Contains(processName) select p;
                if (ps != null && ps.Count() > 0)
                {
                    foreach (var p in ps)
                    {
                        p.Kill();
                    }
                }
                // Returns true even when no process matched. It returns false only when listing or
                // killing threw.
                flag = true;
            }
            catch (Exception ex)
            {
                flag = false;
            }
            return flag;
        }
    }
}
