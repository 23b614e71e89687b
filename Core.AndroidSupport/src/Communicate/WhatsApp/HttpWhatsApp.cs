/*
 * Wraps WhatsApp-related requests to an Android device: install, login, backup and restore checks;
 * downloading the message database and media; uploading a Google backup; and installing or
 * uninstalling packages. Every URL comes from an AdHttpRequestURLManager template filled with the
 * device address. Plain requests go through one shared HttpReqNetClientExtend. Status calls parse
 * a small JSON object and treat code 1 as yes. Package work is delegated to HttpApp. Installation
 * blocks on an AutoResetEvent that HttpApp's success or failure events set, while install progress
 * is forwarded through EventTransferApkProgress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Json;
using Core.AndroidSupport.Communicate.Apk;
using Core.AndroidSupport.Utility;
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using System.Diagnostics;
using Core.BasicHttpLib;
using Core.Http;
using Core.AndroidSupport.Model;
using System.Web;
using System.Threading;

namespace Core.AndroidSupport.Communicate.WhatsApp
{
    public class HttpWhatsApp
    {
        /// <summary>
        /// Raised with HttpApp's progress values while InstallSpecificWhatsApp is transferring the
        /// APK.
        /// </summary>
        public event Action<double> EventTransferApkProgress;

        private string _requestIP;
        private HttpReqNetClientExtend _clientExtend;

        public HttpWhatsApp(string requestIP)
        {
            _requestIP = requestIP;
            _clientExtend = new HttpReqNetClientExtend();
        }

        /// <summary>
        /// Sends a backup file with headers merge=false and its file name, allowing up to an hour.
        /// It succeeds only if the reply contains "insert ok" in any letter case.
        /// </summary>
        public bool UploadGoogleBackup(string googlebackupPath)
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestGoogleBackupInsertURL, _requestIP);

            ImportAndroidUtils tmpUtil = new ImportAndroidUtils();
            List<HeaderEntity> headers = new List<HeaderEntity>();
            headers.Add(new HeaderEntity("merge", "false"));
            headers.Add(new HeaderEntity("filename", new FileInfo(googlebackupPath).Name));

            return tmpUtil.UploadFile(url, File.OpenRead(googlebackupPath), "", 3600000, headers).ToLower().Contains("insert ok".ToLower());
        }

        /// <summary>
        /// Returns 0 when the device replies "007", the reply's code when it parses, and -1 when
        /// parsing yields null.
        /// </summary>
        public int CheckWhatsAppInstall()
        {
            int result = -1;
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestCheckWhatsAppInstallURL, _requestIP);
            string jsonstr = _clientExtend.RequestHttpData(url);
            if (jsonstr == "007")
                return 0;
            CheckInstallResultData resultData = JsonConvert.DeserializeObject<CheckInstallResultData>(jsonstr);
            if (resultData != null)
                result = resultData.code;
            return result;
        }

        /// <summary>
        /// Downloads each device path into saveDir under its last path segment. For example,
        /// "/databases/msgstore.db" becomes saveDir/msgstore.db. It returns false only for a null
        /// array; download results are not checked.
        /// </summary>
        public bool Export(string saveDir, params string[] subPaths)
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppbackupURL, _requestIP);
            if (subPaths == null)
                return false;
            foreach (string subPath in subPaths)
            {
                string tmpUrl = url + "?path=" + subPath;
                string saveFilePath = Path.Combine(saveDir, subPath.Substring(subPath.LastIndexOf("/") + 1));
                _clientExtend.DownLoadData(tmpUrl, saveFilePath, 60000, "");
            }
            return true;
        }

        /// <summary>
        /// Posts the given media list and returns what the device sends back. When the request
        /// fails or the reply parses to null, it returns the input list unchanged.
        /// </summary>
        public List<string> GetWhatsAppExistMediaData(List<string> mediadata)
        {
            List<string> result = new List<string>();
            try
            {
                string url = string.Format(AdHttpRequestURLManager.getInstance().requestCheckExistMediaListURL, _requestIP);
                result = JsonConvert.DeserializeObject<List<string>>(_clientExtend.RequestHttpData(url, 10000000, "POST", JsonConvert.SerializeObject(mediadata)));
            }
            catch (Exception tmpE)
            {
                Trace.TraceError("Get WhatsApp Exist Media  Failed:" + tmpE.Message);
                result=mediadata;
            }
            if (result == null)
                result = mediadata;
            return result;
        }

        /// <summary>
        /// Downloads only msgstore.db into saveDir, through the same per-path loop as the overload
        /// above.
        /// </summary>
        public bool Export(string saveDir)
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppbackupURL, _requestIP);

            List<string> subPaths = new List<string>();
            subPaths.Add("/databases/msgstore.db");
            foreach (string subPath in subPaths)
            {
                string tmpUrl = url + "?path=" + subPath;
                string saveFilePath = Path.Combine(saveDir, subPath.Substring(subPath.LastIndexOf("/") + 1));
                _clientExtend.DownLoadData(tmpUrl, saveFilePath, 60000, "");
            }
            return true;
        }

        /// <summary>
        /// The device path is URL-encoded before being placed in the download URL, then saved to
        /// savePath.
        /// </summary>
        public void ExportMedia(string path, string savePath)
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestVideoDownloadURL, _requestIP, HttpUtility.UrlEncode(path));
            _clientExtend.DownLoadData(url, savePath, 60000, "");
        }

        /// <summary>
        /// True only when the device reports code 1.
        /// </summary>
        public bool IsBackup()
        {
            bool result = false;
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppIsbackupURL, _requestIP);
            string jsonstr = _clientExtend.RequestHttpData(url);
            CheckInstallResultData dataresult = JsonConvert.DeserializeObject<CheckInstallResultData>(jsonstr);
            if (dataresult != null)
            {
                result = dataresult.code == 1;
            }
            return result;
        }

        /// <summary>
        /// True only when the device reports code 1.
        /// </summary>
        public bool IsRestore()
        {
            bool result = false;
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppIsRestoreURL, _requestIP);
            string jsonstr = _clientExtend.RequestHttpData(url);
            CheckInstallResultData dataresult = JsonConvert.DeserializeObject<CheckInstallResultData>(jsonstr);
            if (dataresult != null)
            {
                result = dataresult.code == 1;
            }
            return result;
        }

        /// <summary>
        /// Returns true unless HttpApp.Delete answers "0" or "-1".
        /// </summary>
        public bool UninstallCustomWhatsapp()
        {
            HttpApp appTrans = new HttpApp(_requestIP);
            List<string> _pkgs = new List<string>();
            _pkgs.Add("com.fwhatsapp");
            string tmpuninstallresult = appTrans.Delete(_pkgs);
            return !(tmpuninstallresult == "0" || tmpuninstallresult == "-1");
        }

        /// <summary>
        /// Asks the device to open the app-info screen for com.fwhatsapp; true when the reply's
        /// code is 1.
        /// </summary>
        public bool OpenWhatsAppInfo()
        {
            bool result = false;
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppAppInfoURL, _requestIP, "com.fwhatsapp");
            string result_str = _clientExtend.RequestHttpData(url);
            OpenAppInfoResultData dataresult = JsonConvert.DeserializeObject<OpenAppInfoResultData>(result_str);
            if (dataresult != null)
            {
                result = dataresult.code == 1;
            }
            return result;
        }

        /// <summary>
        /// Returns the device's available flag, or false when the reply does not parse.
        /// </summary>
        public bool CheckOpenStoragePermission()
        {
            bool result = false;
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppCheckPermissionURL, _requestIP);
            string result_str = _clientExtend.RequestHttpData(url);
            var dataresult = JsonConvert.DeserializeObject<CheckOpenStoragePermissionData>(result_str);
            if (dataresult != null)
            {
                result = dataresult.available;
            }
            return result;
        }

        /// <summary>
        /// These two fields are shared by every install call on this instance, and the event
        /// handlers below write to them.
        /// </summary>
        bool isInstallSuccess;
        AutoResetEvent resetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Installs an APK through HttpApp and blocks until a success or failure event has set
        /// resetEvent. The handlers are attached only during InstallApk, so the wait returns once
        /// one of them has fired in that window; the AutoResetEvent stays signaled until WaitOne
        /// consumes it.
        /// </summary>
        public bool InstallSpecificWhatsApp(string path)
        {
            isInstallSuccess = false;
            HttpApp appTrans = new HttpApp(_requestIP);
            appTrans.TransferProgressEvent += HttpApp_TransferProgressEvent;
            appTrans.SingleTransferSuccessEvent += HttpApp_SingleTransferSuccessEvent;
            appTrans.ImportFailedEvent += HttpApp_ImportFailedEvent;
            appTrans.InstallApk(path);
            appTrans.TransferProgressEvent -= HttpApp_TransferProgressEvent;
            appTrans.SingleTransferSuccessEvent -= HttpApp_SingleTransferSuccessEvent;
            appTrans.ImportFailedEvent -= HttpApp_ImportFailedEvent;

            resetEvent.WaitOne();
            return isInstallSuccess;
        }

        /// <summary>
        /// A failure only releases the wait, so isInstallSuccess stays false.
        /// </summary>
        void HttpApp_ImportFailedEvent(int arg1, object arg2)
        {
            resetEvent.Set();
        }

        /// <summary>
        /// Records the reported outcome before releasing the waiting install call.
        /// </summary>
        void HttpApp_SingleTransferSuccessEvent(bool isSucess, int count, int totalCount)
        {
            isInstallSuccess = isSucess;
            resetEvent.Set();
        }

        void HttpApp_TransferProgressEvent(double progress)
        {
            if (EventTransferApkProgress != null)
            {
                EventTransferApkProgress(progress);
            }
        }

        /// <summary>
        /// Removes the com.whatsapp package; true unless HttpApp.Delete answers "0" or "-1".
        /// </summary>
        public bool UninstallOfficalWhatsapp()
        {
            HttpApp appTrans = new HttpApp(_requestIP);
            List<string> _pkgs = new List<string>();
            _pkgs.Add("com.whatsapp");
            string tmpuninstallresult = appTrans.Delete(_pkgs);
            return !(tmpuninstallresult == "0" || tmpuninstallresult == "-1");
        }

        /// <summary>
        /// Targets the same com.fwhatsapp package as UninstallCustomWhatsapp, with the same result
        /// rule.
        /// </summary>
        public bool UninstallSpecialWhatsapp()
        {
            HttpApp appTrans = new HttpApp(_requestIP);
            List<string> _pkgs = new List<string>();
            _pkgs.Add("com.fwhatsapp");
            string tmpuninstallresult = appTrans.Delete(_pkgs);
            return !(tmpuninstallresult == "0" || tmpuninstallresult == "-1");
        }


        /// <summary>
        /// Returns the device's media list, or the empty list when the request or parse throws.
        /// </summary>
        public List<MediaData> GetWhatsAppMediaDatas()
        {
            List<MediaData> result = new List<MediaData>();
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestNewWhatsAppMediaListURL, _requestIP);
            try
            {
                result = JsonConvert.DeserializeObject<List<MediaData>>(_clientExtend.RequestHttpData(url, 10000000));
            }
            catch (Exception tmpE)
            {
                Trace.TraceError("Get WhatsApp Media  Failed:" + tmpE.Message);
            }
            return result;
        }

        /// <summary>
        /// Unlike the newer media call, this one has no catch, so request and parse errors reach
        /// the caller.
        /// </summary>
        public List<OldWhatsAppMediaData> GetOldWhatsAppMediaDatas()
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppMediaListURL, _requestIP);
            return JsonConvert.DeserializeObject<List<OldWhatsAppMediaData>>(_clientExtend.RequestHttpData(url));
        }

        public List<WhatsAppContactData> GetWhatsAppContactDatas()
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppContactListURL, _requestIP);
            // Allows up to an hour for the contact list.
            return JsonConvert.DeserializeObject<List<WhatsAppContactData>>(_clientExtend.RequestHttpData(url, 3600000));
        }

        /// <summary>
        /// Posts the contacts as JSON and returns the device's reply as raw bytes without parsing
        /// it.
        /// </summary>
        public byte[] GetJavaArrayListContacts(string[] contacts)
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestJavaArrayListContactsURL, _requestIP);
            return _clientExtend.RequestHttpByteData(url, 10000, "POST", JsonConvert.SerializeObject(contacts));
        }

        /// <summary>
        /// Posts one MediaData as JSON and returns the raw byte reply.
        /// </summary>
        public byte[] GetJavaMediaDataBean(MediaData mediaData)
        {
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestJavaMediaDataURL, _requestIP);
            return _clientExtend.RequestHttpByteData(url, 10000, "POST", JsonConvert.SerializeObject(mediaData));
        }


        /// <summary>
        /// True only when the device reports code 1.
        /// </summary>
        public bool Islogin()
        {
            bool result = false;
            string url = string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppIsLoginURL, _requestIP);
            string result_str = _clientExtend.RequestHttpData(url);
            CheckInstallResultData dataresult = JsonConvert.DeserializeObject<CheckInstallResultData>(result_str);
            if (dataresult != null)
            {
                result = dataresult.code == 1;
            }
            return result;
        }
    }
}
