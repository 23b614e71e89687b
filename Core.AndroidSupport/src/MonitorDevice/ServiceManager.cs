/*
 * Waits for an app service on a device to come up by following adb logcat output for one tag. It
 * raises SocketPrepareCompleteEvent once both listening markers have been seen or a 5-second timer
 * elapses, whichever comes first. WaitServiceSocket resets the readyRaised flag, and both paths
 * swap it atomically, so the event fires at most once per wait.
 */
using Core.AndroidSupport.Cmd;
using Core.AndroidSupport.Model;
using System;
using System.Linq;
using System.Timers;

namespace Core.AndroidSupport.MonitorDevice
{
    class ServiceManager
    {
        public delegate void SocketPrepareCompleteHandler(ServiceManager serviceManager);
        public event SocketPrepareCompleteHandler SocketPrepareCompleteEvent;

        private ShellCmd shellCmd;
        public ARDeviceInfo deviceObject;
        System.Timers.Timer dTimer;

        private int ConnectCount = 0;
        private int readyRaised = 0;
   
        public ServiceManager(ARDeviceInfo deviceInfo)
        {
            this.deviceObject = deviceInfo;
        }

        /// <summary>
        /// Prefers the configured tools folder, then the WinForms startup path, then the AppDomain
        /// base directory. Each fallback is tried only when the previous one yields nothing, and an
        /// empty string is returned when all of them fail.
        /// </summary>
        public static string GetStartupPath()
        {
            if (!string.IsNullOrEmpty(AdbTool.CommonHelper.ToolsFolder))
                return AdbTool.CommonHelper.ToolsFolder;
            string path = "";
            try
            {
                path = System.Windows.Forms.Application.StartupPath;
            }
            catch
            {
                System.Diagnostics.Trace.TraceInformation("Application.StartupPath Error!");
            }
            if (string.IsNullOrEmpty(path))
            {
                try
                {
                    path = System.AppDomain.CurrentDomain.BaseDirectory;
                }
                catch
                {
                    System.Diagnostics.Trace.TraceInformation("AppDomain.CurrentDomain.BaseDirectory Error!");
                }
            }
            return path;
        }

        public void WaitServiceSocket()
        {
            string currentSerialNumber = this.deviceObject != null ? this.deviceObject.SerialNumber : "";

            string adbpath = System.IO.Path.Combine(GetStartupPath(), "adb.exe");


            string cmd = "";
            // With a known serial, -s scopes logcat to that device; quotes are stripped so the
            // serial cannot end the quoted argument early.
            if (string.IsNullOrEmpty(currentSerialNumber))
            {
                cmd = "logcat -s calriVioADB";
            }
            else
            {
                cmd = string.Format("-s \"{0}\" logcat -s calriVioADB", currentSerialNumber.Replace("\"", ""));
            }
            // Reset before starting, so that a new wait can raise the event again.
            System.Threading.Interlocked.Exchange(ref readyRaised, 0);
            shellCmd = new ShellCmd();
            shellCmd.cmdResultEvent += shellCmd_cmdResultEvent;
            shellCmd.AsyncCmdExcute(adbpath, cmd);
            StartWaitTime();
        }
        void StartWaitTime()
        {
            dTimer = new System.Timers.Timer();
            // The timer is closed on its first tick, so it acts as a single 5-second fallback.
            dTimer.Interval = 5000;
            dTimer.Elapsed += new ElapsedEventHandler(Heart_Tick);
            dTimer.Start();
        }
        private void Heart_Tick(object sender, ElapsedEventArgs e)
        {
            if (dTimer != null)
            {
                dTimer.Close();
            }
            // Exchange returns the previous value, so only the first caller sees 0 and raises the
            // event.
            if (System.Threading.Interlocked.Exchange(ref readyRaised, 1) != 0)
            {
                return;
            }
            SocketPrepareCompleteEvent?.Invoke(this);
        }
        void shellCmd_cmdResultEvent(string cmdResult)
        {
            if (string.IsNullOrEmpty(cmdResult))
            {
                return;
            }
            // Each output line that contains either marker adds one. At two, in any mix of
            // markers, the service counts as started and the count resets.
            if (cmdResult.Contains("calriVio_webSocket_Listenning"))
            {
                ConnectCount++;
            }
            else if (cmdResult.Contains("calriVio_http_Listenning"))
            {
                ConnectCount++;
            }
            if (ConnectCount == 2)
            {
                this.CalriVioAppServerStarted();
                ConnectCount = 0;
            }
        }
        /// <summary>
        /// This and the timer can both reach here; only the first of them raises the ready event.
        /// </summary>
        public void CalriVioAppServerStarted()
        {
            if (dTimer != null)
            {
                dTimer.Close();
            }
            // Unsubscribing stops further marker counting for this wait.
            if (this.shellCmd != null)
            {
                this.shellCmd.cmdResultEvent -= this.shellCmd_cmdResultEvent;
            }
            if (System.Threading.Interlocked.Exchange(ref readyRaised, 1) != 0)
            {
                return;
            }
            SocketPrepareCompleteEvent?.Invoke(this);
        }
    }
}
