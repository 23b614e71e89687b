/*
 * Lists the processes on an Android device by running "adb shell ps" through a hidden cmd.exe and
 * parsing the text output. StartScan checks the device ID, runs the command, and turns each line
 * whose first field starts with "u0" into a ProcessModel raised through ScanProgress. ScanComplete
 * follows at the end. Everything runs synchronously on the calling thread, so all progress events
 * fire before StartScan returns. When the ID fails the check, ScanComplete fires alone, with no
 * progress events.
 */
using Core.Trash.Clear.Models;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Core.Trash.Clear
{
    public class ScanProcess
    {
        public string _deviceId;


        /// <summary>
        /// 扫描设备进程进度通知
        /// </summary>
        public event Action<ProcessModel> ScanProgress;

        /// <summary>
        /// 扫描完成通知
        /// </summary>
        public event Action ScanComplete;



        public ScanProcess(string deviceId)
        {
            _deviceId = deviceId;
        }

        /// <summary>
        /// 开始扫描设备上的进程
        /// </summary>
        public void StartScan()
        {
            // This is the same character whitelist ClearProcess uses, and a null or empty ID
            // passes it as an empty match.
            if (!Regex.IsMatch(_deviceId ?? string.Empty, "^[A-Za-z0-9._:\\-]*$"))
            {
                ScanComplete?.Invoke();
                return;
            }

            //获取进程
            string html = ExecuteCmd(string.Format("adb.exe -s {0} shell ps", _deviceId));

            // Splitting on '\n' alone can leave a trailing '\r' on each line; the Trim on every
            // token removes it from the last field.
            string[] lines = html.Split('\n');
            foreach (string line in lines)
            {

                string[] data = line.Split(' ');
                // Keeps only process rows whose first token begins with "u0", such as u0_a57; the
                // header row and the lines cmd.exe echoes do not match.
                if (data[0].StartsWith("u0"))
                {
                    int n = 0;
                    ProcessModel model = new ProcessModel();
                    // Runs of spaces yield empty tokens, which are skipped, and each non-empty
                    // token fills the next unset field in column order. Example: "u0_a57 1234 567
                    // 1000 2000 SyS_epoll 0 S com.example.app" gives User u0_a57, Pid 1234, Ppid
                    // 567, Vsz 1000, Rss 2000, WChan SyS_epoll, Addr 0, S S, PackageName
                    // com.example.app. Tokens after the ninth are ignored, and a shorter row
                    // leaves the later fields null.
                    for (; n < data.Length; n++)
                    {
                        if (!string.IsNullOrEmpty(data[n]))
                        {
                            if (model.User == null)
                            {
                                model.User = data[n].Trim();
                            }
                            else if (model.Pid == null)
                            {
                                model.Pid = data[n].Trim();
                            }
                            else if (model.Ppid == null)
                            {
                                model.Ppid = data[n].Trim();
                            }
                            else if (model.Vsz == null)
                            {
                                model.Vsz = data[n].Trim();
                            }
                            else if (model.Rss == null)
                            {
                                model.Rss = data[n].Trim();
                            }
                            else if (model.WChan == null)
                            {
                                model.WChan = data[n].Trim();
                            }
                            else if (model.Addr == null)
                            {
                                model.Addr = data[n].Trim();
                            }
                            else if (model.S == null)
                            {
                                model.S = data[n].Trim();
                            }
                            else if (model.PackageName == null)
                            {
                                model.PackageName = data[n].Trim();
                            }
                        }
                    }
                    //通知扫描进度
                    ScanProgress?.Invoke(model);
                }
            }
            ScanComplete?.Invoke();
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

            // "&exit" closes cmd.exe after the command, so ReadToEnd can finish.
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
