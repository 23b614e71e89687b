using System;
using System.Linq;
using System.ServiceProcess;

namespace Core.AndroidSupport
{
    /// <summary>
    /// Windows service names the device support depends on.
    /// </summary>
    public static class ServiceNameMananger
    {
        public const string AppleMobileDeviceService = "Apple Mobile Device Service";
        public const string BonjourServer = "Bonjour Service";
    }

    public static class ServiceControllerManager
    {
        /// <summary>
        /// 0 when the service runs, -1 when it is installed but not running, -2 when it is not installed.
        /// </summary>
        public static int IsStartedServer(string serviceName)
        {
            try
            {
                ServiceController service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
                if (service == null)
                    return -2;
                return service.Status == ServiceControllerStatus.Running ? 0 : -1;
            }
            catch (Exception)
            {
                return -2;
            }
        }
    }
}
