/*
 * Static connection settings: a local port, phone-side ports, the app package and launch activity,
 * and the APK file name. Only port is not readonly and can be changed at runtime.
 */
namespace Core.AndroidConnect.New.Info
{
    public class DeviceConfig
    {
        public static int port = 50000;
        public static readonly int phonePort = 9928;
        public static readonly int phoneSocket = 9999;
        public static readonly int phoneCleanSocket = 2487;
        public static readonly string packageName = "com.calrivio.droidkit";
        public static readonly string activity = ".view.activity.LaunchActivity";
        public static readonly string appPath = "imobieservice.apk";
    }
}
