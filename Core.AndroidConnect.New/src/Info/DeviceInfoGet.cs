/*
 * Fetches device information as JSON over HTTP from the IP stored for a serial in
 * DeviceConnection._adbDevices and stores it on that same entry, retrying on failure.
 */
using Core.Json;
using Project.AndroidData.Connect;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Core.AndroidConnect.New.Info
{
    public class DeviceInfoGet
    {
        /// <summary>
        /// This retry budget belongs to the instance and is never reset, so once used up, later
        /// calls on the same object fail on the first error.
        /// </summary>
        int retryCheckAdb = 3;

        public bool GetDeviceInfo(string serialNumber)
        {
            bool isGet = false;
            try
            {
                // The serial must already be a key in _adbDevices; a missing key throws and is
                // handled like a network failure.
                using (var responseString = ((HttpWebRequest)WebRequest.Create(string.Format("http://{0}/deviceinfo",
                    DeviceConnection._adbDevices[serialNumber].IP))).GetResponse())
                {
                    var tempString = new StreamReader(responseString.GetResponseStream(), Encoding.UTF8).ReadToEnd();

                    DeviceInfo deviceInfo = JsonConvert.DeserializeObject<DeviceInfo>(tempString);

                    DeviceConnection._adbDevices[serialNumber].DeviceInfo = deviceInfo;
                    isGet = true;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.Message);
                // Retries recursively, waiting two seconds each time, for up to three extra
                // attempts in total; the retried call's result becomes the result.
                if (retryCheckAdb > 0)
                {
                    retryCheckAdb--;
                    System.Threading.Thread.Sleep(2000);
                    return GetDeviceInfo(serialNumber);
                }
            }
            return isGet;
        }
    }
}
