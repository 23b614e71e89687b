/*
 * Runs a command line through cmd.exe by writing it to standard input, and collects the printed
 * lines into a shared buffer through the OutputDataReceived handler. The process field and the
 * buffer are static, so successive calls reuse them, and the buffer is appended to without being
 * cleared here.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace Core.AndroidSupport.AdbTool
{
    public static class CmdTools
    {

        private static Process progress = null;

        private static StringBuilder builder = new StringBuilder();

        /// <summary>
        /// 输出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                // Lines are appended with no separator, so the lines "a" and "b" read back as
                // "ab".
                builder.Append(e.Data);
            }
        }

        /// <summary>
        /// 监听devices
        /// </summary>
        /// <param name="paramsStr"></param>
        private static void CmdAdbDevicesExcute(string paramsStr)
        {
            try
            {
                progress = new Process();
                progress.StartInfo.CreateNoWindow = true;
                progress.StartInfo.FileName = "cmd.exe";
                progress.StartInfo.UseShellExecute = false;
                progress.StartInfo.RedirectStandardError = true;
                progress.OutputDataReceived += process_OutputDataReceived;
                progress.StartInfo.RedirectStandardInput = true;
                progress.StartInfo.RedirectStandardOutput = true;
                progress.Start();
                progress.StandardInput.WriteLine(paramsStr);
                //异步获取命令行内容
                progress.BeginOutputReadLine();
                // Waits at most 6000 ms, after which the finally block closes the handle.
                progress.WaitForExit(6000);
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (progress != null)
                {
                    progress.Close();
                }
            }
        }

    }
}
