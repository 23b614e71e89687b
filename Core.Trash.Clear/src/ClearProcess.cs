/*
 * Force-stops an app on an Android device by running an adb command through a hidden cmd.exe
 * process. StartClear checks both the device ID and the package name against a character whitelist
 * before it builds and runs the command. It returns true whenever the command was launched and
 * does not inspect adb's output.
 */
using Core.Trash.Clear.Models;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Core.Trash.Clear
{
    public class ClearProcess
    {

        //设备ID
        public string DeviceId { get; set; }

        public ClearProcess(string deviceId)
        {
            DeviceId = deviceId;
        }

        /// <summary>
        /// 强制停止设备上的应用
        /// </summary>
        /// <param name="packageName"></param>
        public bool StartClear(string packageName)
        {
            // Null becomes an empty string, and the pattern's * accepts an empty match, so a null
            // or empty ID or package name still passes this check.
            if (!IsSafeArgument(DeviceId) || !IsSafeArgument(packageName))
            {
                return false;
            }
            ExecuteCmd(string.Format("adb.exe -s {0} shell am force-stop {1}", DeviceId, packageName));
            return true;
        }


        private static bool IsSafeArgument(string value)
        {
            return Regex.IsMatch(value ?? string.Empty, "^[A-Za-z0-9._:\\-]*$");
        }


        /// <summary>
        /// 执行CMD命令
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private string ExecuteCmd(string cmd)
        {
            Process proc = new Process();
            proc.StartInfo.FileName = "cmd.exe";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;
            proc.StartInfo.CreateNoWindow = true;
            proc.Start();

            // Appending "&exit" makes cmd.exe quit after running the command, so ReadToEnd below
            // can reach end of stream and return.
            proc.StandardInput.WriteLine(cmd + "&exit");
            proc.StandardInput.AutoFlush = true;

            //获取cmd窗口的输出信息
            string output = proc.StandardOutput.ReadToEnd();

            proc.WaitForExit();
            proc.Close();

            string cmdOut = output;
            return cmdOut;

        }




       
    }
}
