/*
 * Sends one-off POST commands with an empty body to the device at a given IP, either opening the
 * app's permission settings view or installing a restored APK. Each command borrows
 * RequestHttpData from a throwaway HttpSMS instance, discards the reply, and swallows any
 * exception, so callers get no indication of success.
 */
using Core.AndroidSupport.Communicate.SMS;
using Core.AndroidSupport.Utility;
using System;

namespace Core.AndroidSupport.Communicate
{
    /// <summary>
    /// 发送命令到设备进行操作
    /// 有返回
    /// </summary>
    public class HttpSendActionToDevice
    {
        /// <summary>
        /// Posts with a timeout of 500; the IP fills the {0} slot of the URL template.
        /// </summary>
        public static void SendSwitchAPPSettingView(string _requestIP)
        {
            BaseHttpCommunicate http = new HttpSMS(_requestIP);
            try
            {
                string url = string.Format(AdHttpRequestURLManager.getInstance().requestPermissionSetURL, _requestIP);
                http.RequestHttpData(url, 500, "POST", "", false);
            }
            catch (Exception)
            {

            }
            finally
            {
                http = null;
            }
        }

        /// <summary>
        /// Returns immediately for a null or empty IP; otherwise posts with a timeout of 6000.
        /// </summary>
        public static void InstallRestoredApk(string _requestIP)
        {
            if (string.IsNullOrEmpty(_requestIP))
            {
                return;
            }
            BaseHttpCommunicate http = new HttpSMS(_requestIP);
            try
            {
                string url = string.Format(AdHttpRequestURLManager.getInstance().requestInstallApkURL, _requestIP);
                http.RequestHttpData(url, 6000, "POST", "", false);
            }
            catch (Exception)
            {

            }
            finally
            {
                http = null;
            }
        }
    }
}
