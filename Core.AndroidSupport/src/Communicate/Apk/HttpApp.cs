/*
 * Talks to an HTTP service on an Android device, at the address given to the constructor, about
 * installed apps. Each operation formats a URL from AdHttpRequestURLManager with that address and
 * goes through the transfer helpers of BaseHttpCommunicate. Delete posts one JSON request per
 * package, Export and Import build per-file request entities for batch transfer, Query pages
 * through QueryList to collect the app list, and InstallApk uploads an apk file. Failures are
 * mostly caught and turned into empty or default results.
 */
using System;
using System.Collections.Generic;
using Core.AndroidSupport.Utility;
using Core.Json;
using Core.AndroidSupport.Model;
using Core.BasicHttpLib;
using Core.Http;
using System.Windows;
using System.IO;

namespace Core.AndroidSupport.Communicate.Apk
{
    public class HttpApp : BaseHttpCommunicate
    {
        public HttpApp(string requestIP)
            : base(requestIP)
        {

        }

        /// <summary>
        /// Expects a List&lt;string&gt; of package names; anything else, or an empty list, returns
        /// "-1". On success it returns, as a string, the count of packages whose reply said "ok" in
        /// any letter case.
        /// </summary>
        public override string Delete(object deleteObject)
        {
            List<string> packageList = deleteObject as List<string>;
            string result = "-1";
            int resultCount = 0;
            try
            {
                if (packageList == null || packageList.Count == 0)
                {
                    return result;
                }
                foreach (var package in packageList)
                {
                    var data = new HttpDeleteApkTrack()
                    {
                        packageName = package
                    };

                    var strContent = JsonConvert.SerializeObject(data);
                    var requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestApkDelURL, this._requestIP);
                    var deleteResult = JsonConvert.DeserializeObject<HttpDeleteApkResultTrack>(RequestHttpData(requestUrl, 10000, "POST", strContent, true));
                    // When the reply cannot be parsed, result falls back to "-1", so the "ok"
                    // check below counts this package as a failure.
                    result = "-1";
                    if (deleteResult != null)
                    {
                        result = deleteResult.result;
                    }

                    // Each package raises the per-item success or failure transfer event with a
                    // total of 1. Successes also raise the delete event with the package name.
                    if (result.ToLower().Equals("ok"))
                    {
                        resultCount++;
                        OnSingleDeleteADTrackEvent(data.packageName);
                        OnSingleTransferSuccessEvent(true, 1, 1);
                    }
                    else
                    {
                        OnSingleTransferSuccessEvent(false, 0, 1);
                    }
                }
                result = resultCount.ToString();
                return result;
            }
            catch (Exception)
            {
                // An exception returns result as it stood, which can be "-1" or the last reply's
                // text rather than a count.
                return result;
            }
        }

        public override string Export(string targetPath, object exportObject)
        {
            try
            {
                List<HttpAppModel> exportAppList = null;
                // Anything other than a List<HttpAppModel> leaves the list null and returns an
                // empty string.
                if (exportObject is List<HttpAppModel>)
                {
                    exportAppList = exportObject as List<HttpAppModel>;
                }
                if (exportAppList == null || exportAppList.Count == 0)
                {
                    return "";
                }

                List<ExportRequestEntity> exportList = new List<ExportRequestEntity>();
                foreach (var app in exportAppList)
                {
                    ExportRequestEntity appEntity = new ExportRequestEntity();
                    // The saved file is named from the app name plus ".apk". The download URL
                    // combines the device address with the app's downloadUrl.
                    appEntity.fileName = app.appname + ".apk";
                    appEntity.fileSize = (long)app.size;
                    var url = string.Format(AdHttpRequestURLManager.getInstance().requestDownloadURL, this._requestIP, app.downloadUrl);
                    appEntity.requestUrl = url;
                    appEntity.ip = this._requestIP;
                    appEntity.exportUrl = targetPath;
                    exportList.Add(appEntity);
                }

                return ExportHttpData(targetPath, exportList, 1, false);
            }
            catch (Exception)
            {
                return "";
            }

        }

        public override string Import(object importObject)
        {
            string result = "";
            try
            {
                List<string> importFiles = importObject as List<string>;
                if (importFiles == null || importFiles.Count == 0)
                {
                    return result;
                }

                List<ImportRequestEntity> importList = new List<ImportRequestEntity>();
                foreach (var file in importFiles)
                {
                    ImportRequestEntity importEntity = new ImportRequestEntity();
                    importEntity.sourceUrl = file;
                    // FileInfo supplies the size. A missing file makes Length throw, and the catch
                    // then returns an empty string for the whole batch.
                    FileInfo info = new FileInfo(file);
                    importEntity.requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestApkUploadURL, this._requestIP);
                    importEntity.ip = this._requestIP;
                    importEntity.attributes.Add("size", info.Length.ToString());
                    importEntity.attributes.Add("fileName", RequestUrlEncode(info.Name));
                    importEntity.attributes.Add("sessionId", GenerateSessionIdCode(7));
                    importList.Add(importEntity);
                }

                return ImportHttpData(importList, 1);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public override T Query<T>()
        {
            List<HttpAppModel> appList = new List<HttpAppModel>();
            // Pages hold up to 200 apps. The start value returned in each reply becomes the next
            // offset, and a reply start of -1 ends the loop. A null reply or list stops early but
            // keeps the apps already collected.
            int start = 0, count = 200;

            HttpAppRoot appRoot = null;
            do
            {
                int preStart = start;
                appRoot = this.QueryList<HttpAppRoot>(null, preStart, count);
                if (appRoot == null || appRoot.list == null)
                {
                    break;
                }
                start = appRoot.start;
                appRoot.list.ForEach(p =>
                {
                    appList.Add(p);
                });

            } while (appRoot.start != -1);

            // Convert.ChangeType returns a non-convertible object only when its type is exactly T,
            // so T must be List<HttpAppModel>. Any other T throws here, and nothing catches it.
            return (T)Convert.ChangeType(appList, typeof(T));
        }

        public override T QueryList<T>(string listId, int start, int count)
        {
            try
            {
                HttpRequestApkTrack requestBody = new HttpRequestApkTrack() { start = start, count = count };
                string strContent = JsonConvert.SerializeObject(requestBody);
                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestApkListURL, this._requestIP);
                string json = RequestHttpData(requestUrl, 10000, "POST", strContent, true);
                if (json == null)
                {
                    return default(T);
                }

                HttpAppRoot appRoot = JsonConvert.DeserializeObject<HttpAppRoot>(json);
                if (appRoot == null)
                {
                    return default(T);
                }
                // The same cast rule applies, but here an invalid T is caught and yields
                // default(T). A null reply or unparsable JSON also yields default(T).
                return (T)Convert.ChangeType(appRoot, typeof(T));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public override byte[] GetThumbnailData(object thumb)
        {
            // Returns null when the argument is not an HttpAppModel or the request throws.
            byte[] thumbData = null;
            try
            {
                HttpAppModel app = thumb as HttpAppModel;
                if (app == null)
                {
                    return thumbData;
                }

                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestThumbnailURL, this._requestIP, app.thumbnailUrl);
                thumbData = RequestHttpByteData(requestUrl, 10000, "Get", "");
            }
            catch (Exception)
            {

            }
            return thumbData;
        }

        public string InstallApk(string apkUrl)
        {
            try
            {
                ImportAndroidUtils importUtils = new ImportAndroidUtils();
                var file = File.OpenRead(apkUrl);
                string restoreURL = string.Format(AdHttpRequestURLManager.getInstance().requestRestoreFileURL, this._requestIP);
                // The upload is named with the URL-encoded full local path and tagged with a fresh
                // GUID in 32-digit hex form. The timeout is 30000.
                importUtils.UploadFile(restoreURL, file, System.Web.HttpUtility.UrlEncode(apkUrl), false, Guid.NewGuid().ToString("N"), 30000);
                OnSingleTransferSuccessEvent(true, 1, 1);
                // Returns an empty string on both success and failure. Only success raises the
                // transfer event, so callers must rely on the event.
                return "";
            }
            catch (Exception)
            {
                return "";
            }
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
