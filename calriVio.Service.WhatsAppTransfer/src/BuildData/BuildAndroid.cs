/*
 * Installs, removes and checks WhatsApp on one Android device. The status checks and two of the
 * uninstalls each build a new HttpWhatsApp for the stored IP on every call. Removing the
 * com.fwhatsapp package and installing the bundled customized APK instead run adb.exe against the
 * stored serial number. The only shared state is the IP and serial set by the constructor, and the
 * class enforces no order of calls.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using Core.AndroidSupport.Communicate.WhatsApp;


namespace calriVio.Service.WhatsAppTransfer.BuildData {
    public class BuildAndroid {
        private string _ip;
        private string _serialNumber;        
        public BuildAndroid(string ip,string serialNumber) {
            _ip=ip;
            _serialNumber=serialNumber;            
        }

        #region 版本v4.3 u盘模式
        /// <summary>
        /// 打开手机上的WhatsApp
        /// </summary>
        /// <returns></returns>
        public bool OpenWhatsAppInfo() {
            return new HttpWhatsApp(_ip).OpenWhatsAppInfo();
        }

        /// <summary>
        /// 是否备份成功
        /// </summary>
        /// <returns></returns>
        public bool CheckBackup() {
            return new HttpWhatsApp(_ip).IsBackup();
        }

        /// <summary>
        /// 是否恢复成功
        /// </summary>
        /// <returns></returns>
        public bool CheckRestore() {
            return new HttpWhatsApp(_ip).IsRestore();
        }

        /// <summary>
        /// 是否开启权限
        /// </summary>
        /// <returns></returns>
        public bool CheckOpenStoragePermission() {
            return new HttpWhatsApp(_ip).CheckOpenStoragePermission();
        }
        #endregion


        #region 安装、卸载软件
        /// <summary>
        /// 是否已安装WhatsApp
        /// </summary>
        /// <returns></returns>
        public bool CheckAndroidWhatsappExist() {
          // CheckWhatsAppInstall returns a type code, and the code is passed through unchanged by
          // CheckAndroidWhatsappType.
          int type = new HttpWhatsApp(_ip).CheckWhatsAppInstall();
            // Only codes 1 and 2 count as installed, so 0, negatives or any other value give
            // false.
            return type == 1||type==2;
        }

        /// <summary>
        /// 检查手机上安装的app类型
        /// </summary>
        /// <returns></returns>
        public int CheckAndroidWhatsappType() {
            return new HttpWhatsApp(_ip).CheckWhatsAppInstall();

        }
        public bool CheckWhatsAppIsLogin() {
            return (new HttpWhatsApp(_ip).Islogin());
        }
        /// <summary>
        /// 卸载之前官方的app
        /// </summary>
        /// <returns></returns>
        public bool UninstallOfficalWhatsapp() {
            return new HttpWhatsApp(_ip).UninstallOfficalWhatsapp();
        }

        public bool UninstallSpecialWhatsapp() {
             // Success is judged by finding the text "Success" in adb's standard output, and error
             // output is not examined.
             string strCmdResult = ExecuteCmd(string.Format("-s {0} uninstall {1}", QuoteArg(_serialNumber), "com.fwhatsapp"));
             return strCmdResult.Contains("Success");
        }

        public bool InstallSpecificWhatsApp() {
            Trace.TraceInformation("install custom whatsapp apk of <"+_serialNumber+">.");
            string specificApkPath = "WhatsApp_Customized.apk";
            // The APK must sit in the application's base directory, not the current working
            // directory.
            specificApkPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, specificApkPath);
            string strCmdResult = ExecuteCmd(string.Format("-s {0} install {1}", QuoteArg(_serialNumber), QuoteArg(specificApkPath)));
            // adb's output is only written to the trace log here and is not parsed.
            Trace.TraceInformation("install custom whatsapp apk of <" + _serialNumber + "> result: " + strCmdResult + ".");
            return true;
        }

        /// <summary>
        /// Removes any embedded double quotes and wraps the value in quotes, so a path with spaces
        /// stays one adb argument. For example, C:\My Apps\a.apk becomes "C:\My Apps\a.apk", and
        /// null becomes a pair of empty quotes.
        /// </summary>
        private static string QuoteArg(string value) {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }

        /// <summary>
        /// Runs adb.exe without a window and returns only its standard output. adb.exe is located
        /// the way Process.Start resolves a bare file name.
        /// </summary>
        private string ExecuteCmd(string cmd) {
            Process proc = new Process();
            proc.StartInfo.FileName = "adb.exe";
            proc.StartInfo.Arguments = cmd;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;
            proc.StartInfo.CreateNoWindow = true;
            proc.Start();
            proc.StandardInput.AutoFlush = true;

            // Reading all output before WaitForExit blocks until adb closes stdout, which keeps
            // the child from stalling on a full output pipe.
            string strCmdResult = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            proc.Close();

            return strCmdResult;
        }

        public event Action<double> InstallWhatsAppProgress;
        /// <summary>
        /// Forwards a progress value to InstallWhatsAppProgress subscribers, and the null check
        /// skips the call when nobody has subscribed.
        /// </summary>
        private void HttpWhatsApp_EventTransferApkProgress(double obj) {
            if (InstallWhatsAppProgress != null) {
                InstallWhatsAppProgress(obj);
            }
        }


        /// <summary>
        /// 卸载之前定制的app
        /// </summary>
        /// <returns></returns>
        public bool UninstallCustomWhatsapp() {
            return new HttpWhatsApp(_ip).UninstallCustomWhatsapp();
        }


        #endregion



    }
}
