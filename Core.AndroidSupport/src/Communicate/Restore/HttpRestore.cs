/*
 * Restores backup data to an Android device by uploading files or streams over HTTP, and asks the
 * device to copy files it already holds. Each upload creates an ImportAndroidUtils object and
 * registers it under a task id in a shared dictionary for the length of the call. The
 * ThreadControl overrides then use that dictionary to pause or skip every upload in flight. The
 * upload URL comes from AdHttpRequestURLManager, chosen by data category or as the generic
 * file-restore URL, and is formatted with the device address.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using Utilities.Extensions;
using Core.AndroidSupport.Utility;
using Core.Json;
using Project.Enums.Data;
using Utilities.ThreadOperation;
using Core.BasicHttpLib;
using Core.Http;

namespace Core.AndroidSupport.Communicate.Restore
{
    public class HttpRestore : ThreadControl
    {
        /// <summary>
        /// Static, so it is shared by all instances, and each constructor assigns a new empty
        /// dictionary to it. Uploads are entered and removed by their task id.
        /// </summary>
        private static ConcurrentDictionary<string, ImportAndroidUtils> _uploadTask;
        private string _requestIP;

        private bool _merge;

        public HttpRestore(string requestIP, bool merge)
        {
            _requestIP = requestIP;
            _merge = merge;
            _uploadTask = new ConcurrentDictionary<string, ImportAndroidUtils>();
        }

        public event Action<string, double> UploadSizeEvent;

        public event Action<string, double> UploadProgressEvent;

        /// <summary>
        /// Uploads one categorized backup file read from disk. It returns false without sending
        /// anything when the file is missing; otherwise it returns what
        /// ImportAndroidUtils.UploadFile reports.
        /// </summary>
        public bool UploadInfo(string taskID, DataCategory dataTypeEnum, string localBackupPath, string relativePpath)
        {
            // Drops a single leading backslash so that Path.Combine treats the path as relative
            // instead of rooted.
            if (relativePpath.StartsWith(@"\"))
            {
                relativePpath = relativePpath.Substring(1);
            }

            // A missing id becomes a GUID in "N" form, 32 hex digits without hyphens, so the call
            // can still be registered.
            if (taskID.IsNullOrEmpty())
            {
                taskID = Guid.NewGuid().ToString("N");
            }

            string localFilePath = Path.Combine(localBackupPath, relativePpath);

            if (!File.Exists(localFilePath))
            {
                return false;
            }

            string url = "";
            // Only the SMS, calendar, contact and call-log categories set a URL here; every other
            // category leaves it empty.
            switch (dataTypeEnum)
            {
                case DataCategory.SMS:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreMessageURL;
                    break;
                case DataCategory.Calendar:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreCalendarURL;
                    break;
                case DataCategory.Contact:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreContactURL;
                    break;
                case DataCategory.CallLog:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreCallLogURL;
                    break;
            }

            ImportAndroidUtils androidUtils = new ImportAndroidUtils();
            // Registering before the transfer lets OnThreadPaused and OnCurretnThreadSkiped reach
            // this upload while it runs.
            _uploadTask.TryAdd(taskID, androidUtils);
            var upURL = url.Format(_requestIP);
            androidUtils.UploadProgressEvent += UploadProgressEvent;
            // The target name has every "Card" removed, case-sensitively, and is then URL-encoded.
            // The timeout passed is 3600000.
            var reponse = androidUtils.UploadFile(upURL, File.OpenRead(localFilePath), HttpUtility.UrlEncode(relativePpath.Replace("Card", "")), _merge, taskID, 3600000);
            // Unhooking and removing after the call keeps the dictionary to the uploads that are
            // still running.
            androidUtils.UploadProgressEvent -= UploadProgressEvent;
            ImportAndroidUtils outImportAndroidUtils;
            _uploadTask.TryRemove(taskID, out outImportAndroidUtils);
            return reponse;
        }

        /// <summary>
        /// Stream variant of the categorized upload. It adds the Wifi category, and App leaves the
        /// URL empty. There is no file check, and the caller's timeout, 20000 by default, is passed
        /// through.
        /// </summary>
        public bool UploadInfo(string taskID, DataCategory dataTypeEnum, Stream fileStream, string relativePpath, int timeOut = 20000)
        {
            if (relativePpath.StartsWith(@"\"))
            {
                relativePpath = relativePpath.Substring(1);
            }

            if (taskID.IsNullOrEmpty())
            {
                taskID = Guid.NewGuid().ToString("N");
            }
            string url = "";
            switch (dataTypeEnum)
            {
                case DataCategory.SMS:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreMessageURL;
                    break;
                case DataCategory.Calendar:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreCalendarURL;
                    break;
                case DataCategory.Contact:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreContactURL;
                    break;
                case DataCategory.CallLog:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreCallLogURL;
                    break;
                case DataCategory.App:
                    break;
                case DataCategory.Wifi:
                    url = AdHttpRequestURLManager.getInstance().requestRestoreWifiURL;
                    break;
            }

            ImportAndroidUtils androidUtils = new ImportAndroidUtils();
            _uploadTask.TryAdd(taskID, androidUtils);
            var upURL = url.Format(_requestIP);
            androidUtils.UploadProgressEvent += UploadProgressEvent;
            //replace "Card" Android 5.x compaablity
            bool reponse = androidUtils.UploadFile(upURL, fileStream, HttpUtility.UrlEncode(relativePpath.Replace("Card", "")), _merge, taskID, timeOut);
            androidUtils.UploadProgressEvent -= UploadProgressEvent;
            ImportAndroidUtils outImportAndroidUtils;
            _uploadTask.TryRemove(taskID, out outImportAndroidUtils);

            return reponse;
        }

        /// <summary>
        /// Uploads one file to the generic restore URL, with relativePpath used only as the name
        /// sent to the device.
        /// </summary>
        public bool UploadFile(string taskID, string localBackupPath, string relativePpath)
        {
            if (relativePpath.StartsWith(@"\"))
            {
                relativePpath = relativePpath.Substring(1);
            }

            if (taskID.IsNullOrEmpty())
            {
                taskID = Guid.NewGuid().ToString("N");
            }

            // Path.Combine is given a single argument, so localBackupPath alone is the file that
            // is checked and opened.
            string localFilePath = Path.Combine(localBackupPath);

            if (!File.Exists(localFilePath))
            {
                return false;
            }

            var stream = File.OpenRead(localFilePath);
            // The timeout is one second per 20 KB: a 10485760-byte file gives 10485760/1024 =
            // 10240, /20 = 512, and *1000 = 512000. A file under 20480 bytes gives 0.
            int timeOut = (int)Math.Min(Int32.MaxValue, stream.Length / 1024 / 20) * 1000;
            ImportAndroidUtils androidUtils = new ImportAndroidUtils();
            _uploadTask.TryAdd(taskID, androidUtils);
            var upURL = AdHttpRequestURLManager.getInstance().requestRestoreFileURL.Format(_requestIP);
            // Unlike the categorized uploads, this one forwards both the size and the progress
            // events.
            androidUtils.UploadSizeEvent += UploadSizeEvent;
            androidUtils.UploadProgressEvent += UploadProgressEvent;
            var reponse = androidUtils.UploadFile(upURL, stream, HttpUtility.UrlEncode(relativePpath), _merge, taskID, timeOut);
            androidUtils.UploadSizeEvent -= UploadSizeEvent;
            androidUtils.UploadProgressEvent -= UploadProgressEvent;
            _uploadTask.TryRemove(taskID, out androidUtils);
            return reponse;
        }

        /// <summary>
        /// Stream variant that also strips a leading forward slash. It sends no "Card" replacement
        /// and forwards only the size event.
        /// </summary>
        public bool UploadFile(string taskID, Stream fileStream, string relativePpath)
        {
            //used for com.android.providers.media path,not used for /sdcard/
            if (relativePpath.StartsWith(@"\") || relativePpath.StartsWith(@"/"))
            {
                relativePpath = relativePpath.Substring(1);
            }

            if (taskID.IsNullOrEmpty())
            {
                taskID = Guid.NewGuid().ToString("N");
            }

            // Same one-second-per-20-KB timeout as the path-based overload.
            int timeOut = (int)Math.Min(Int32.MaxValue, fileStream.Length / 1024 / 20) * 1000;
            ImportAndroidUtils androidUtils = new ImportAndroidUtils();
            _uploadTask.TryAdd(taskID, androidUtils);
            var upURL = AdHttpRequestURLManager.getInstance().requestRestoreFileURL.Format(_requestIP);
            androidUtils.UploadSizeEvent += UploadSizeEvent;
            var reponse = androidUtils.UploadFile(upURL, fileStream, HttpUtility.UrlEncode(relativePpath), _merge, taskID, timeOut);
            androidUtils.UploadSizeEvent -= UploadSizeEvent;
            _uploadTask.TryRemove(taskID, out androidUtils);
            return reponse;
        }

        /// <summary>
        /// Asks the device to copy a file from one of its own paths to another, sending no file
        /// data.
        /// </summary>
        public bool UploadFile(string spInDevice, string tpInDevice)
        {
            string resposeStr = "";
            try
            {
                var updateUrl = AdHttpRequestURLManager.getInstance().requestFileCopyURL.Format(_requestIP);
                var util = new HttpReqNetClientExtend();
                // The body is the HttpCopyModel serialized to JSON, with the keys "source" and
                // "target".
                resposeStr = util.RequestHttpData(updateUrl, 10000, "POST", JsonConvert.SerializeObject(new HttpCopyModel
                {
                    source = spInDevice,
                    target = tpInDevice
                }));
            }
            catch (Exception ex)
            {
                Trace.TraceError("Export To Device Error : " + ex.Message);
            }
            // Success is judged only by the reply containing "success". After a caught exception
            // resposeStr stays empty, so the method returns false.
            return resposeStr.Contains("success");
        }

        public override void OnThreadPaused()
        {
            // Pauses each upload in a list copy of the current dictionary values.
            _uploadTask.Values.ToList().ForEach(I => I.PauseThread());
        }

        /// <summary>
        /// Passes the same handle to every registered upload.
        /// </summary>
        public override void OnCurretnThreadSkiped(ThreadHandle handle)
        {
            _uploadTask.Values.ToList().ForEach(I => I.SkipThread(handle));
        }
    }

    class HttpCopyModel
    {
        public string source;

        public string target;
    }
}
