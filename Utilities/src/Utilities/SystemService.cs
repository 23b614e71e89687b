/*
 * Wraps ServiceController calls that query, start, stop and look up Windows services by name.
 * IsRuningService, StartService, StopService and GetServiceDisplayName catch any exception, write
 * a trace warning naming the service, and return false or the supplied default instead of
 * throwing. IsExistsService does not catch. GetServiceDisplayName calls it first, so a service
 * that is not installed returns the default without reaching the catch.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;

namespace Utilities
{
    public class SystemService
    {
        public const string Service_Bonjour = "Bonjour Service";

        public static bool IsRuningService(string name)
        {
            bool result = false;
            try
            {
                ServiceController service = new ServiceController(name);
                // A missing or inaccessible service throws here and ends up as false, the same
                // result as a service that exists but is not running.
                result = service.Status == System.ServiceProcess.ServiceControllerStatus.Running;
            }
            catch (Exception e)
            {
                Trace.TraceWarning("check service <" + name + "> failed: " + e.Message);
            }
            return result;
        }
        public static bool StartService(string name)
        {
            bool result = false;
            try
            {
                ServiceController service = new ServiceController(name);
                // Start is issued only from Stopped. Any other state, including pending or paused
                // ones, is left alone and still reports true.
                if (service.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                {
                    service.Start();
                }
                // True means the request was issued or was not needed. The service may still be
                // starting when this returns.
                result = true;
            }
            catch (Exception e)
            {
                Trace.TraceWarning("start service <" + name + "> failed: " + e.Message);
            }
            return result;
        }
        public static bool StopService(string name)
        {
            bool result = false;
            try
            {
                ServiceController service = new ServiceController(name);
                // Stop runs only when the status is Running, so a paused or already stopped
                // service reports success without any call.
                if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    service.Stop();
                }
                result = true;
            }
            catch (Exception e)
            {
                Trace.TraceWarning("stop service <" + name + "> failed: " + e.Message);
            }
            return result;
        }

        public static bool IsExistsService(string name) {
            bool result = false;
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services) {
                // Matches only the short service name, case-sensitively under the current culture.
                // A display name or a differently cased name is not found.
                if ( service.ServiceName.Equals (name, StringComparison. CurrentCulture)) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static string GetServiceDisplayName(string name, string defaultName = "")
        {
            // The default is kept both when the service is absent and when reading DisplayName
            // throws.
            string result = defaultName;
            if (IsExistsService(name))
            {
                try
                {
                    ServiceController service = new ServiceController(name);
                    result = service.DisplayName;
                }
                catch (Exception e)
                {
                    Trace.TraceWarning("get service <" + name + "> display name failed: " + e.Message);
                }
            }
            return result;

        }

    }
}
