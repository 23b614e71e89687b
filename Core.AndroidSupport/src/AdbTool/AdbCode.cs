/*
 * Holds adb argument templates that are filled with string.Format. In most of them {0} is the
 * device serial passed to -s, and the later placeholders take ports, a package and activity, or a
 * port number for the started app. The two NoSerialNumber variants carry no -s and act on the adb
 * server as a whole.
 */
namespace Core.AndroidSupport.AdbTool
{
    public class AdbCode
    {
        /// <summary>
        /// port forward
        /// </summary>
        public static string Shell_TcpForward = "-s {0} forward tcp:{1} tcp:{2}";

        /// <summary>
        /// 清楚端口映射
        /// </summary>
        public static string Shell_TcpRemoveForward = "-s {0} forward --remove tcp:{1}";

        /// <summary>
        /// 开启应用命令
        /// </summary>
        public static string Shell_Startapp = "-s {0} shell am start -n {1}/{2} --ei port {3}";

        /// <summary>
        /// 关闭应用命令
        /// </summary>
        public static string Shell_StopApp = "-s {0} shell am force-stop {1}";

        /// <summary>
        /// 手机电量的命令
        /// </summary>
        public static string Shell_BatteryLevel = "-s {0} shell dumpsys battery";

        /// <summary>
        /// 等待设备准备完毕
        /// </summary>
        public static string Adb_WaitForDevice = "-s {0} wait-for-device";

        /// <summary>
        /// 服务器状态控制
        /// </summary>
        public static string Adb_KillServer = "-s {0} kill-server";

        /// <summary>
        /// 关闭服务
        /// </summary>
        public static string Adb_KillServerNoSerialNumber = "kill-server";

        /// <summary>
        /// This is the form of start-server aimed at one serial; Adb_StartServerNoSerialNumber
        /// below is the same command without -s.
        /// </summary>
        public static string Adb_StartServer = "-s {0} start-server";

        public static string Adb_StartServerNoSerialNumber = "start-server";
    }
}
