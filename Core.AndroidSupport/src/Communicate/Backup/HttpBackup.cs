/*
 * Downloads a backup of one data category from a device as raw bytes. Query picks the URL template
 * for the requested DataCategory from the AdHttpRequestURLManager singleton. It fills the
 * template's {0} placeholder with the device address given to the constructor. It then hands the
 * URL to RequestHttpByteData, which performs the request through a fresh HttpReqNetClientExtend
 * and returns its bytes unchanged.
 */
using Core.BasicHttpLib;
using System.Diagnostics;

namespace Core.AndroidSupport.Communicate.Backup
{
    public class HttpBackup
    {
        /// <summary>
        /// Device address that string.Format puts into the chosen backup URL template as {0}; set
        /// once by the constructor and never changed afterwards.
        /// </summary>
        private string _requestIP;
        public HttpBackup(string requestIP)
        {
            _requestIP = requestIP;
        }

        public byte[] Query(Project.Enums.Data.DataCategory dataTypeEnum)
        {
            string requestUrlFormat = "";
            // Each listed category reads its own template property from the manager, e.g. Photos
            // uses requestBackupPhotoURL and SIMContacts uses requestSimContactURL, so adding a
            // category needs both a case here and a template there.
            switch (dataTypeEnum)
            {
                case Project.Enums.Data.DataCategory.Apps:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupApkURL;
                    break;
                case Project.Enums.Data.DataCategory.Music:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupAudioURL;
                    break;
                case Project.Enums.Data.DataCategory.Ringtone:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupRingtoneURL;
                    break;
                case Project.Enums.Data.DataCategory.Photos:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupPhotoURL;
                    break;
                case Project.Enums.Data.DataCategory.Videos:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupVideoURL;
                    break;
                case Project.Enums.Data.DataCategory.Calendar:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupCalendarURL;
                    break;
                case Project.Enums.Data.DataCategory.CallLog:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupCallLogURL;
                    break;
                case Project.Enums.Data.DataCategory.Contacts:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupContactURL;
                    break;
                case Project.Enums.Data.DataCategory.SIMContacts:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestSimContactURL;
                    break;
                case Project.Enums.Data.DataCategory.Documents:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupDocumentURL;
                    break;
                case Project.Enums.Data.DataCategory.Message:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupMessageURL;
                    break;
                case Project.Enums.Data.DataCategory.Compressed:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupZipURL;
                    break;
                case Project.Enums.Data.DataCategory.iBooks:
                    requestUrlFormat = Utility.AdHttpRequestURLManager.getInstance().requestBackupBookURL;
                    break;
                // Categories not listed above only write a trace line naming the category.
                default:
                    Trace.WriteLine(string.Format("category {0} is not support to query", dataTypeEnum));
                    break;
            }
            string url = string.Format(requestUrlFormat, _requestIP);
            // The timeout value is 600 * 1000 = 600,000, far larger than the 10 * 1000 used by the
            // document requests; the method string "Get" and an empty body are passed through as
            // given.
            byte[] resultData = RequestHttpByteData(url, 600 * 1000, "Get", "");
            return resultData;
        }

        /// <summary>
        /// A new HttpReqNetClientExtend is created on every call, so this class keeps no client
        /// between requests; timeOut, requestMethod and requestData are forwarded untouched and the
        /// client's byte result is returned as is.
        /// </summary>
        public byte[] RequestHttpByteData(string url, int timeOut, string requestMethod = "", string requestData = "")
        {
            HttpReqNetClientExtend httpReqNetClientEx = new HttpReqNetClientExtend();
            return httpReqNetClientEx.RequestHttpByteData(url, timeOut, requestMethod, requestData);
        }
    }
}
