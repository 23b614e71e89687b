/*
 * Runs adb commands through a hidden cmd.exe and copies each line of their standard output to
 * Trace. Each call starts its own shell, feeds it the command followed by exit, and returns
 * without waiting for either.
 */
using System.Diagnostics;
using System.Threading.Tasks;

namespace Core.AndroidSupport.Logcat
{
    public class Adlogcat
    {
        public void InitLogcat()
        {
            // -s limits output to the one tag; logcat keeps streaming, so this shell stays open
            // until adb ends.
            string cmd = "adb logcat -s calriVioADB";
            AsyncCmdExcute(cmd);
        }

        public void CleanLogcat()
        {
            // Clears the device's log buffer; unlike the streaming call, this command ends on its
            // own.
            string cmd = "adb logcat -c";
            AsyncCmdExcute(cmd);
        }

        void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                Trace.TraceInformation(e.Data);
            }
        }

        void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                Trace.TraceInformation(e.Data);
            }
        }

        private void AsyncCmdExcute(string paramsStr)
        {
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo
                     {
                         CreateNoWindow = true,
                         FileName = "cmd.exe",
                         UseShellExecute = false,
                         RedirectStandardError = true
                     };
            p.OutputDataReceived += process_OutputDataReceived;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.Start();
            p.StandardInput.WriteLine(paramsStr);
            // From here on, each output line is delivered to process_OutputDataReceived on a
            // background thread.
            p.BeginOutputReadLine();
            // cmd reads exit only after the adb command returns, so the shell ends once that
            // command finishes.
            p.StandardInput.WriteLine("exit");
            // Close releases the process handle once cmd has exited and its output is drained,
            // without blocking the caller.
            Task.Run(() => { p.WaitForExit(); p.Close(); });
        }
    }
}
