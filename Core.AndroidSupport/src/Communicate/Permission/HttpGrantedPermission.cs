/*
 * Talks to the device over HTTP to manage the default SMS app and to check its runtime
 * permissions. The default-SMS-app queries go through a separate HttpSMS object built from the
 * same address. The permission check instead posts a JSON list of permission names through this
 * class's own RequestHttpData and reduces the reply to a code. Callers can read that code as the
 * int returned by CheckDevicePermisson, or subscribe to PermissionResultEvent, which receives the
 * string form of the same outcome.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Core.AndroidSupport.Communicate.SMS;
using Core.AndroidSupport.Model;
using Core.AndroidSupport.Utility;
using Core.Json;
using Utilities.Extensions;
using Core.BasicHttpLib;

namespace Core.AndroidSupport.Communicate.Permission
{
    public class HttpGrantedPermission : BaseHttpCommunicate
    {
        /// <summary>
        /// http sms
        /// </summary>
        private HttpSMS _httpSMS;

        public delegate void PermissionResultHandler(string resultStr);
        /// <summary>
        /// Raised at most once per CheckDevicePermisson call, with "0000", "0003" or an empty
        /// string; it is not raised when an exception escapes before this point.
        /// </summary>
        public event PermissionResultHandler PermissionResultEvent;

        private CancellationTokenSource _cts;

        EventWaitHandle _eventWait = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Initialize permission module
        /// </summary>
        /// <param name="IPAddressPort">Address and port used to communicate with the device</param>
        public HttpGrantedPermission(string IPAddressPort) : base(IPAddressPort)
        {
            //init http sms
            _httpSMS = new HttpSMS(IPAddressPort);
        }

        /// <summary>
        /// Does the request permission module require replacing the system app
        /// </summary>
        public bool IsSystemAppIsDefault
        {
            get
            {
                // Inverts the device's answer, so true means the app is not yet the default SMS
                // app; when no reply model comes back this also reports true.
                HttpDefaultSMSAppTrack trackModel = _httpSMS.IsDefaultSMSApp();
                if (trackModel != null)
                {
                    return !trackModel.isDefaultSMSApp;
                }
                return true;
            }
        }

        /// <summary>
        /// Replace system App
        /// </summary>
        public bool ReplaceSystemApp()
        {
            // Returns the device's setDefaultSMSApp flag, and a null reply model is reported as
            // true.
            HttpSetDefaultSMSAppTrack trackModel = _httpSMS.SetDefaultSMSApp();
            if (trackModel != null)
            {
                return trackModel.setDefaultSMSApp;
            }
            return true;
        }

        /// <summary>
        /// Reset system App
        /// </summary>
        public bool ResetSystemApp()
        {
            // Same pattern as ReplaceSystemApp: the resetDefaultSMSApp flag, or true when the
            // reply model is null.
            HttpResetDefaultSMSAppTrack trackModel = _httpSMS.ResetDefaultSMSApp();
            if (trackModel != null)
            {
                return trackModel.resetDefaultSMSApp;
            }
            return true;
        }

        /// <summary>
        /// Check whether the permission module has all permissions
        /// </summary>
        public int CheckDevicePermisson()
        {
            // Maps the outcome to an int: 0 when the permissions are reported available, 3 when no
            // reply could be parsed, and -1 otherwise, including when an exception is caught.
            int result = -1;
            var resultStr = "";

            try
            {
                // Ten permission ids are sent in one request, each being the enum member's name as
                // a string.
                HttpRequestPermissionTrack trackModel = new HttpRequestPermissionTrack();

                trackModel.permissions = new List<HttpRequestPermissionItemTrack>();
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.READ_EXTERNAL_STORAGE.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.CAMERA.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.READ_CALENDAR.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.READ_CALL_LOG.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.READ_CONTACTS.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.READ_SMS.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.WRITE_CALENDAR.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.WRITE_CALL_LOG.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.WRITE_CONTACTS.ToString()
                });
                trackModel.permissions.Add(new HttpRequestPermissionItemTrack()
                {
                    id = HttpPermissionEnum.WRITE_EXTERNAL_STORAGE.ToString()
                });

                var jsonRequestMessageTrack = JsonConvert.SerializeObject(trackModel);

                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestPermissionURL, _requestIP);
                var responseStr = RequestHttpData(requestUrl, 10000, "POST", jsonRequestMessageTrack);
                HttpRequestPermissionResultTrack requestPermissionResultTrack = null;


                // A reply equal to either of these two codes is not parsed as JSON, so it follows
                // the same path as a reply that deserializes to null.
                if (responseStr != "001" && responseStr != "007")
                {
                    requestPermissionResultTrack = JsonConvert.DeserializeObject<HttpRequestPermissionResultTrack>(responseStr);
                }

                // Only a parsed model whose available flag is false leaves resultStr empty; a null
                // model or an available one sets "0000" here.
                if (requestPermissionResultTrack != null && !requestPermissionResultTrack.available)
                {
                    Trace.TraceInformation("CheckDevicePermisson:" + resultStr);
                }
                else
                {
                    resultStr = "0000";
                       Trace.TraceInformation("CheckDevicePermisson:" + resultStr);
                }

                // Runs after the branch above, so a null model overwrites "0000" with "0003". For
                // example, a reply of "007" is not parsed, leaves the model null, becomes "0003"
                // and is returned as 3.
                if (requestPermissionResultTrack == null)
                {
                    resultStr = "0003";
                    Trace.TraceInformation("CheckDevicePermisson no respones:" + resultStr);

                }

                if (PermissionResultEvent != null)
                {
                    PermissionResultEvent(resultStr);
                }
            }
            catch(Exception ex)
            {
                Trace.TraceInformation("request permission exception:" + ex.Message);
            }
            // An empty resultStr, from an unavailable reply or an early exception, falls through
            // both tests and keeps -1.
            if (resultStr.Equals("0000"))
            {
                result = 0;
            }
            else if(resultStr.Equals("0003"))
            {
                result = 3;
            }
            return result;
        }

        public override T Query<T>()
        {
            throw new NotImplementedException();
        }

        public override string Export(string targetPath, object exportObject)
        {
            throw new NotImplementedException();
        }

        public override string Import(object importObject)
        {
            throw new NotImplementedException();
        }

        public override string Delete(object deleteObject)
        {
            throw new NotImplementedException();
        }

        public override bool EraseDevice()
        {
            throw new NotImplementedException();
        }

        public override void StopQuery()
        {
            throw new NotImplementedException();
        }
    }
}
