/*
 * Adds a Wi-Fi network on the device. InsertWifi serializes a WifiInfo to JSON and posts it to the
 * insert-Wi-Fi URL for the stored IP, reusing the one client created in the constructor.
 */
using System;
using System.Linq;
using Core.Json;
using Core.BasicHttpLib;
using Core.AndroidSupport.Communicate.Wifi.entity;
using Core.AndroidSupport.Utility;

namespace Core.AndroidSupport.Communicate.Wifi
{
    public class HttpWifi
    {

        private String _requestIP;
        private HttpReqNetClientExtend _clientExtend;

        public HttpWifi(String requestIP)
        {
            _requestIP = requestIP;
            _clientExtend = new HttpReqNetClientExtend();
        }
        public bool InsertWifi(WifiInfo wifiInfo)
        {
            bool issucess = false;
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestInsertWifiURL, _requestIP);
            var requestresult=_clientExtend.RequestHttpData(url, 10000, "POST", JsonConvert.SerializeObject(wifiInfo));
            // Counts as success when the reply text contains "success" anywhere; any other reply
            // gives false.
            if (requestresult.Contains("success"))
            {
                issucess = true;
            }
            return issucess;
        }

    }
}
