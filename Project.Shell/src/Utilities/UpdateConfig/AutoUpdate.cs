/*
 * Checks for a newer release of the application. QuerySoftwareUpate, under a lock, fetches the
 * update config into a per-user cache file, parses it into an UpdateInfo and decides whether to
 * offer the update. The fetch deletes the old cached file, downloads from ConfigUrl and reads the
 * result as a plist. A failure along that path yields an empty UpdateInfo rather than an
 * exception. Callers use the lazily created Instance, whose construction also reports when any of
 * three installed components fails its signature check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Core.Downloader.Business;
using Core.Tracing;
using Core.Tracing.Enum;
using Project.Shell.Model.Update;
using Resource.Utilities;
using Utilities.Config;
using Utilities.Extensions;

namespace Project.Shell.Utilities.UpdateConfig
{
    public class AutoUpdate
    {
        #region Fields (3)

        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static AutoUpdate _autoUpdate;
        private static object _lockInit = new object();
        private static object _lockUpdate = new object();
        #endregion Fields

        #region Constructors (1)

        private AutoUpdate()
        {
            // Each component in the application base directory is checked against the same signer
            // name. Only a failure is reported, as one tracing action listing all three results.
            bool isdk = CheckFile("DroidKit.exe");
            bool isbase = CheckFile("Module.Base.dll");
            bool isrsl = CheckFile("Service.RSL.dll");
            if (!isdk || !isbase || !isrsl)
            {
                TracingUserAction.Instance.SubmitAction(EventCategory.InstallApp, "Component Available",
                    string.Format("DK:{0},MB:{1},RSL:{2}", isdk, isbase, isrsl));
            }
        }

        private bool CheckFile(string name)
        {
            return global::Utilities.FileOperation.FileTool.GetFileSignature(AppDomain.CurrentDomain.BaseDirectory.Combine(name), "calriVio Inc.");
        }

        #endregion Constructors 

        #region Properties (1)

        /// <summary>
        /// 实例
        /// </summary>
        public static AutoUpdate Instance
        {
            get
            {
                // The lock makes concurrent first reads build only one instance, so the component
                // report is submitted at most once.
                lock (_lockInit)
                {
                    if (_autoUpdate == null)
                    {
                        _autoUpdate = new AutoUpdate();
                    }
                    return _autoUpdate;
                }
            }
        }

        #endregion Properties 

        #region Methods (10)

        /// <summary>
        /// The update config's address: the app setting UpdateConfigUrl (a file:// address or a local server
        /// serves one), else the product's own.
        /// </summary>
        public static string ConfigUrl { get; set; } = System.Configuration.ConfigurationManager.AppSettings["UpdateConfigUrl"] ?? "https://dl.calrivio.com/config/droidkit.xml";

        /// <summary>
        /// 查询软件更新信息
        /// </summary>
        /// <param name="isAutoCheck"></param>
        /// <returns></returns>
        public UpdateInfo QuerySoftwareUpate(bool isAutoCheck)
        {
            // Serializes checks, because every call deletes, downloads and reads the same cached
            // file path.
            lock (_lockUpdate)
            {
                UpdateInfo item = null;
                try
                {
                    item = QueryServerUpdateInfo();
                    if (item != null)
                    {
                        // The inverse of the skip decision, so a config without a parseable
                        // version reports no update.
                        item.IsHasUpdate = !CheckIsSkipThisTimeUpdate(isAutoCheck, item);
                    }
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("check update exception: " + ex.Message);
                }
                // Covers both a null from the fetch and a caught exception, so callers always get
                // an object with IsHasUpdate false.
                if (item == null)
                {
                    item = new UpdateInfo();
                }
                return item;
            }
        }
        /// <summary>
        /// 获取服务器升级信息
        /// </summary>
        /// <returns></returns>
        private UpdateInfo QueryServerUpdateInfo()
        {
            String configSavePath = Path.Combine(GetUpdateCachePath(), "config-update.plist");
            // When DeleteFile reports failure, the check returns null instead of downloading and
            // reading the file.
            if (!global::Utilities.FileOperation.FileTool.DeleteFile(configSavePath))
            {
                return null;
            }
            DownloadUpdateConfigNew(configSavePath);
            return AnalysisConfig(configSavePath);
        }

        private String GetUpdateCachePath()
        {
            String savePath = global::Utilities.AppTool.ApplicationTool.GetAPPDATAPath();
            // With no app data path, the empty string is returned unchanged, and Path.Combine then
            // yields a bare file name relative to the working directory.
            if (!string.IsNullOrEmpty(savePath))
            {
                savePath = Path.Combine(savePath, "AutoUpdate");
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
            }
            return savePath;
        }

        private void DownloadUpdateConfigNew(String configSavePath)
        {
            Core.Downloader.Business.Downloader down = new Core.Downloader.Business.Downloader();
            down.Download(ConfigUrl, configSavePath);
        }
        private UpdateInfo AnalysisConfig(String configSavePath)
        {
            // Expected layout: a root dictionary, then win, then update, which holds a product
            // dictionary and a text list. A missing level returns null.
            var config = global::Utilities.Plist.PListReadWrite.readPlist(configSavePath) as Dictionary<string, object>;
            if (config == null)
            {
                return null;
            }
            var update = config.GetValue<Dictionary<string, object>>("win")?.GetValue<Dictionary<string, object>>("update");
            if (update == null)
            {
                return null;
            }
            UpdateInfo result = new UpdateInfo();
            var productItem = update.GetValue<Dictionary<string, object>>("product");
            if (productItem != null)
            {
                result.ReleaseTime = productItem.GetValue<string>("build");
                result.MinTime = productItem.GetValue<string>("min");
                Version resultVersion = null;
                // An unparseable version leaves AppVersion null, which later makes the check skip
                // the update.
                if (Version.TryParse(productItem.GetValue<string>("version"), out resultVersion))
                {
                    result.AppVersion = resultVersion;
                }
            }

            var releaseLogList = update.GetValue<List<Object>>("text");
            if (releaseLogList != null)
            {
                result.ReleaseLogList = new List<ReleaseLog>();
                foreach (var item in releaseLogList)
                {
                    // Entries that are not dictionaries are dropped. A missing inner text list
                    // leaves Details empty rather than null.
                    if (item is Dictionary<string, object> dicItem)
                    {
                        ReleaseLog releaseLog = new ReleaseLog();
                        releaseLog.Language = dicItem.GetValue<string>("language");
                        releaseLog.Url = dicItem.GetValue<string>("url");
                        releaseLog.Details = new List<String>();
                        dicItem.GetValue<List<Object>>("text")?.ForEach(p =>
                        {
                            releaseLog.Details.Add(p.ToString());
                        });
                        result.ReleaseLogList.Add(releaseLog);
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// 检测是否跳过此次更新
        /// </summary>
        /// <param name="IsAutoUpdate"></param>
        /// <param name="updateItem"></param>
        /// <returns></returns>
        private bool CheckIsSkipThisTimeUpdate(bool IsAutoUpdate, UpdateInfo updateItem)
        {
            // Returns true to skip. With no server version there is nothing to offer.
            if (updateItem.AppVersion == null)
            {
                return true;
            }
            string curReleaseDate = ResourceManager.GetResourceValue("Product_ReleaseDate");
            bool isVersionCheck = true;
            double curVersionFlag = 0;
            // A failed parse leaves 0, and 0 on either side disables the comparison it guards.
            double.TryParse(curReleaseDate, out curVersionFlag);
            if (!string.IsNullOrEmpty(curReleaseDate) && !string.IsNullOrEmpty(updateItem.MinTime))
            {
                double minVersionFlag = 0;
                double.TryParse(updateItem.MinTime, out minVersionFlag);
                if (curVersionFlag != 0 && minVersionFlag != 0)
                {
                    // Example: a local value of 105 and a min of 110 give MustUpdate true, so the
                    // method returns false and the update is shown regardless of later rules.
                    updateItem.MustUpdate = curVersionFlag < minVersionFlag;
                }
            }
            if (updateItem.MustUpdate)
            {
                return false;
            }

            if (isVersionCheck && !string.IsNullOrEmpty(curReleaseDate))
            {
                double updateReleaseDate = 0;
                double.TryParse(updateItem.ReleaseTime, out updateReleaseDate);
                if (curVersionFlag != 0 && updateReleaseDate != 0)
                {
                    // Example: local 120 against server build 118 keeps the flag true, so the
                    // update is skipped. Local 118 against 120 makes it false, so the update is
                    // offered.
                    isVersionCheck = curVersionFlag >= updateReleaseDate;
                }
            }
            // Only automatic checks with the filter setting on apply a further rule: an offered
            // update is skipped again when its version is not above the configured one. For
            // example, server 2.1.0 against configured 2.1.0 is skipped.
            if (IsAutoUpdate && !isVersionCheck && ConfigTool.Instance.GetValueOfSecondNode<bool>(CRootKey.Product, CSecondNodeKey.FilterUpdatePushIfSameOrEarlierConfig))
            {
                Version skipVersion;
                if (Version.TryParse(ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.Product, CSecondNodeKey.FilterUpdatePushVersionNumberConfig), out skipVersion))
                {
                    isVersionCheck = updateItem.AppVersion <= skipVersion;
                }
            }
            return isVersionCheck;
        }



        #endregion Methods 
    }
}
