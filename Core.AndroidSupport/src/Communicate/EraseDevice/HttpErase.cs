using System;
using Core.AndroidSupport.Utility;
using Core.AndroidSupport.Communicate.SMS;

namespace Core.AndroidSupport.Communicate.EraseDevice
{
    /// <summary>
    /// Sends the device-reset commands; both calls are fire-and-forget.
    /// </summary>
    public class HttpErase
    {
        /// <summary>
        /// ip address/port for erasing device
        /// </summary>
        private string requestIP;

        /// <summary>
        /// Initialize with parameter port
        /// </summary>
        /// <param name="_requestIP">port for erasing device</param>
        public HttpErase(string _requestIP)
        {
            this.requestIP = _requestIP;
        }

        /// <summary>
        /// Send request to reset the device
        /// </summary>
        public void HttpRequestResetDevice()
        {
            // HttpSMS is used only for its inherited RequestHttpData; no SMS work happens here.
            BaseHttpCommunicate baseHttpCommunicate = new HttpSMS(this.requestIP);

            try
            {
                //send request to the server
                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestResetURL, this.requestIP);
                // The 500 ms timeout and swallowed exception mean the reset may start even when no
                // reply arrives, so the caller gets no confirmation.
                baseHttpCommunicate.RequestHttpData(requestUrl, 500, "POST", "");
            }
            catch (Exception)
            {
                //do nothing
            }
            finally
            {
                baseHttpCommunicate = null;
            }
        }

        /// <summary>
        /// Send request to reset the device + Vanish Mode
        /// </summary>
        public void HttpRequestResetNewDevice()
        {
            // Same as HttpRequestResetDevice but targets the requestResetNewURL endpoint.
            BaseHttpCommunicate baseHttpCommunicate = new HttpSMS(this.requestIP);

            try
            {
                //send request to the server
                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestResetNewURL, this.requestIP);
                baseHttpCommunicate.RequestHttpData(requestUrl, 500, "POST", "");
            }
            catch (Exception)
            {
                //do nothing
            }
            finally
            {
                baseHttpCommunicate = null;
            }
        }
    }
}
