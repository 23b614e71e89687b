/*
 * Resolves, creates and returns the folders the application writes to. GetAPPDATAPath finds a
 * per-user data root through up to three fallbacks and appends _inc and the process name; the
 * config and WebView folders are built from that result. Cache and firmware paths come from
 * DiskTool.GetMaxDiskSpace once and are then kept in static fields for the rest of the process.
 * Most methods create the folder they return, so callers can write into it at once.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using Utilities.Extensions;
using Utilities.Disk;
using Utilities.FileOperation;

namespace Utilities.AppTool
{
    /// <summary>
    /// 全局被使用到的路径类
    /// </summary>
    public static class ApplicationTool
    {
        #region Global Variable

        public static bool showLiveChat = false;
        private static bool isFristOpen = false;
        /// <summary>
        /// Null until the first GetApplicationCachePath call; after that it is reused for the rest
        /// of the process.
        /// </summary>
        private static string _cachePath;
        /// <summary>
        /// Filled on the first GetFirmwarePath call and reused afterwards, like _cachePath.
        /// </summary>
        private static string _firmwarePath;
        public static bool IsFristOpen { get { return isFristOpen; } set { isFristOpen = value; } }

        #endregion


        #region Const
        /// <summary>
        /// Folder level placed between the per-user data root and the project name by
        /// GetAPPDATAPath.
        /// </summary>
        private static String _inc = "calriVio";
        private static string _configFolderName = "Config";
        #endregion


        #region Method


        /// <summary>
        ///  取得程序文件存放路径
        /// </summary>
        /// <returns></returns>
        public static string GetAPPDATAPath()
        {
            // An empty string means no root has been found yet; each fallback below runs only
            // while it is still empty.
            string _roaming = "";

            try
            {
                _roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            catch (Exception ex)
            {
                Trace.TraceError("SHGetSpecialFolderPath Error," + ex.Message);
            }
            if (string.IsNullOrEmpty(_roaming))
            {
                try
                {
                    // Second source: the AppData value under the current user's Explorer Shell
                    // Folders key. Errors here are only traced.
                    Utilities.RegistryOperation.Register register = new Utilities.RegistryOperation.Register(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\", Utilities.RegistryOperation.RegDomain.CurrentUser);
                    if (register.IsSubKeyExist())
                    {
                        _roaming = register.ReadRegeditKey("AppData").ToString();
                    }
                }
                catch (Exception ex)
                {
                    Trace.TraceInformation("Register FolderPath Error," + ex.Message);
                }
            }

            if (string.IsNullOrEmpty(_roaming))
            {
                // Last source: an AppData folder under the Personal folder, created if missing. If
                // Personal does not exist either, the method returns an empty string and creates
                // nothing.
                string temproaming = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (Directory.Exists(temproaming))
                {
                    temproaming = Path.Combine(temproaming, "AppData");
                    if (!Directory.Exists(temproaming))
                    {
                        Directory.CreateDirectory(temproaming);
                    }
                    _roaming = temproaming;
                }
            }

            if (!string.IsNullOrEmpty(_roaming))
            {
                _roaming = Path.Combine(_roaming, _inc);

                _roaming = Path.Combine(_roaming, GetProjectName());

                if (!Directory.Exists(_roaming))
                {
                    Directory.CreateDirectory(_roaming);
                }
            }
            return _roaming;
        }


        public static string ConfigFolderPath => GetAppConfigSaveFolderPath();

        public static string GetAppConfigSaveFolderPath()
        {
            // An empty app-data root makes Path.Combine return just "Config", which is relative to
            // the working directory.
            string calrivio = Path.Combine(GetAPPDATAPath(), _configFolderName);

            // CreateDirectory does nothing when the folder already exists, so no Exists check is
            // needed.
            Directory.CreateDirectory(calrivio);

            return calrivio;
        }

        /// <summary>
        ///  WebView folder
        /// </summary>
        /// <returns></returns>  
        public static string GetWebViewFolderPath()
        {
            // The parent of <root>\<_inc>\<project> is <root>\<_inc>, so WebView is shared by
            // every project name under _inc. GetParent needs a non-empty app-data path.
            string calrivio = Path.Combine(Directory.GetParent(GetAPPDATAPath()).FullName, "WebView");
            Directory.CreateDirectory(calrivio);

            return calrivio;
        }


        /// <summary>
        /// Takes the process's friendly name up to its first dot, so "App.exe" gives "App". When
        /// the AppDomain name is unavailable, it uses the manifest module name with dots and "exe"
        /// removed.
        /// </summary>
        private static string GetProjectName()
        {
            string _result = "";

            try
            {

                if (System.AppDomain.CurrentDomain != null && !System.AppDomain.CurrentDomain.FriendlyName.IsNullOrEmpty())
                {
                    string[] strArr = AppDomain.CurrentDomain.FriendlyName.Split('.');
                    if (strArr != null && strArr.Length != 0)
                    {
                        _result = strArr[0];
                    }
                    else
                    {
                        _result = Assembly.GetExecutingAssembly().ManifestModule.Name;
                        if (!string.IsNullOrEmpty(_result))
                        {
                            _result = _result.Replace(".", "").Replace("exe", "").Replace("EXE", "");
                        }
                    }
                }
                else
                {
                    _result = Assembly.GetExecutingAssembly().ManifestModule.Name;
                    if (!string.IsNullOrEmpty(_result))
                    {
                        _result = _result.Replace(".", "").Replace("exe", "");
                    }
                }
            }
            catch
            {
                // Any exception gives a yyyyMMddHHmmss timestamp instead, so the folder name then
                // differs between calls.
                _result = DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            return _result;
        }


        /// <summary>
        ///  取得程序或者转换过程中导出文件存放路径
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationCachePath()
        {
            // The first call fixes the path. Later calls only re-create the directory, which
            // matters after ClearCachePath has deleted it.
            if (_cachePath.IsNullOrEmpty())
            {
                _cachePath = Path.Combine(DiskTool.GetMaxDiskSpace("calriVio"), "DroidKit");
            }
            Directory.CreateDirectory(_cachePath);
            return _cachePath;
        }

        public static string GetFirmwarePath()
        {
            if (_firmwarePath.IsNullOrEmpty())
            {
                _firmwarePath = Path.Combine(DiskTool.GetMaxDiskSpace("calriVio"), "Firmware");
            }
            Directory.CreateDirectory(_firmwarePath);
            return _firmwarePath;
        }

        /// <summary>
        /// 备份、导出数据文件路径
        /// </summary>
        /// <param name="savePath"></param>
        /// <returns></returns>
        public static string GetExportDocPath(string savePath, string childFolder = "")
        {
            //备份文件夹
            if (Directory.Exists(savePath))
            {
                // The backup target is a subfolder named with today's date in yyyyMMdd form.
                savePath = Path.Combine(savePath, "DroidKit-Export-" + DateTime.Today.ToString("yyyyMMdd"));
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
                else
                {
                    // If the dated folder exists, this tries "<dated>(1)", "<dated>(2)" and so on,
                    // and takes the first name that is free. That folder is created by the final
                    // CreateDirectory, after childFolder is appended.
                    int exeCount = 1;
                    string path = savePath;
                    while (Directory.Exists(path))
                    {
                        path = savePath + "(" + exeCount.ToString() + ")";
                        exeCount++;
                    }
                    savePath = path;
                }
            }
            // A savePath that does not exist gets no dated folder; it is used as given and created
            // below.
            if (!string.IsNullOrEmpty(childFolder))
            {
                savePath = Path.Combine(savePath, childFolder);
            }
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            return savePath;
        }

        /// <summary>
        /// 删除转换过程中创建的各种文件夹
        /// </summary>
        public static void ClearCachePath()
        {
            // Deletes the whole cache folder. The next GetApplicationCachePath call re-creates it.
            DirectoryTool.DeleteFolder(GetApplicationCachePath(), null);
        }

        /// <summary>
        /// 取得环境变量中所指定类型的路径
        /// </summary>
        /// <param name="specialFolder">环境变量中对应的目录</param>
        /// <param name="childFolder">工具指定的子目录</param>
        /// <returns></returns>
        public static string GetEnvironmentFolderPath(Environment.SpecialFolder specialFolder, string childFolder = "")
        {
            // Stays empty if GetFolderPath throws.
            string targetPath = "";
            try
            {
                targetPath = Environment.GetFolderPath(specialFolder);
                if (!string.IsNullOrEmpty(childFolder))
                {
                    targetPath = Path.Combine(targetPath, childFolder);
                }

                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }
            }
            catch (Exception e)
            {
                Trace.TraceWarning("GetEnvironmentFolderPath Exception 0:" + e.ToString());
            }
            try
            {
                // If the folder is still missing because the lookup or creation failed, this falls
                // back to DiskTool with childFolder or the fixed name. Errors are only traced, so
                // the result can be empty.
                if (!Directory.Exists(targetPath))
                {
                    targetPath = DiskTool.GetMaxDiskSpace(string.IsNullOrEmpty(childFolder) ? "calriVio" : childFolder);
                }
            }
            catch (Exception e)
            {
                Trace.TraceWarning("GetEnvironmentFolderPath Exception 1:" + e.ToString());
            }

            return targetPath;
        }
        #endregion
    }
}
