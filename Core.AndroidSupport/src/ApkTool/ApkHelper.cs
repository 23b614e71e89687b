/*
 * Checks a bundled companion apk by running aapt on it and parsing the badging output.
 * GetiMobieApkData resolves the apk in the startup folder, kills running aapt processes, and has
 * AaptHelper dump the badging text. It then hands that text to filterApkData, which turns selected
 * lines into a dictionary. CheckApkAvailable copies the package name and version from that
 * dictionary into the static PackageName and VersionName, and reports whether the package matches
 * the expected manifest name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace Core.AndroidSupport.ApkTool
{
    public class ApkHelper
    {
        public static string LactivityName
        {
            get;
            set;
        }

        static string[] filterArgument = { "package", "sdkVersion", "targetSdkVersion", "launchable-activity" };
        public static string FtpService_ApkName = "imobieservice.apk";
        public static string Manifest_PageName = "com.calrivio.droidkit";
        public static string Launchable_ActivityName = "com.calrivio.droidkit.view.activity.LaunchActivity";
        const string android_apkName = "imobieservice.apk";

        private static string _packageName = "com.calrivio.droidkit";
        public static string PackageName
        {
            get
            {
                return _packageName;
            }
            set 
            {
                _packageName = value;
            }
        }

        private static string _versionName = "";
        public static string VersionName
        {
            get
            {
                return _versionName;
            }
            set 
            {
                _versionName = value;
            }
        }

        /// <summary>
        /// Returns -1 when there is no parsed data, 0 when the parsed package name equals
        /// Manifest_PageName, and -2 otherwise.
        /// </summary>
        public static int CheckApkAvailable(ApkEnum apkEnum)
        {
            System.Collections.Generic.Dictionary<string, object> dicApkData = GetiMobieApkData(apkEnum);
            if (dicApkData == null || dicApkData.Count == 0)
            {
                return -1;
            }
            if (dicApkData.ContainsKey("package"))
            {
                Dictionary<string, string> dicPackage = dicApkData["package"] != null ? (Dictionary<string, string>)dicApkData["package"] : null;
                if (dicPackage != null && dicPackage.ContainsKey("name"))
                {
                    // Values keep aapt's single quotes, so 'com.calrivio.droidkit' is stripped to
                    // com.calrivio.droidkit before the comparison below. PackageName and
                    // VersionName are static and are overwritten only when their keys are present.
                    PackageName = !string.IsNullOrEmpty(dicPackage["name"]) ? dicPackage["name"].Replace("'", "") : "";
                }
                if (dicPackage != null && dicPackage.ContainsKey("versionName"))
                {
                    VersionName = !string.IsNullOrEmpty(dicPackage["versionName"]) ? dicPackage["versionName"].Replace("'", "") : "";
                }
            }
            if (PackageName == Manifest_PageName)
            {
                return 0;
            }
            else
            {
                return -2;
            }
        }

        public static Dictionary<string, object> GetiMobieApkData(ApkEnum apkEnum)
        {
            // Either enum case names a file in the startup folder. When that file is absent the
            // path is empty and the method returns null, as it also does for empty aapt output.
            var apkPath = getLocationApkPath(apkEnum==ApkEnum.FtpServiceAPK?FtpService_ApkName:android_apkName);
            if (!string.IsNullOrEmpty(apkPath))
            {
                KillProgram("aapt.exe");
                string apkDetailes = AaptHelper.GetApkDetailes(apkPath);
                if (!string.IsNullOrEmpty(apkDetailes))
                {
                    return filterApkData(apkDetailes);

                }
            }
            return null;
        }

        private static Dictionary<string, object> filterApkData(string apkDetailes)
        {
            Dictionary<string, object> resultDic = null;
            // Lines are split on CRLF only and blank lines are dropped. If no line remains, the
            // method returns null rather than an empty dictionary.
            string[] linesArr = apkDetailes.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (linesArr != null && linesArr.Length > 0)
            {
                resultDic = new Dictionary<string, object>();
                foreach (var item in linesArr)
                {
                    for (int i = 0; i < filterArgument.Length; i++)
                    {
                        // Matching is by prefix and every key is tried. A line beginning with
                        // "targetSdkVersion" matches only that key, while "sdkVersion:'21'"
                        // matches sdkVersion. Any line starting with "package" is taken as the
                        // package key.
                        if (item.StartsWith(filterArgument[i]))
                        {
                            string tempValue = item.Replace(filterArgument[i] + ":", "");
                            string[] filterLinesArr = tempValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            // Example: "package: name='a.b' versionCode='5' versionName='1.2'"
                            // loses its "package:" prefix and splits into three tokens. It becomes
                            // {name: 'a.b', versionCode: '5', versionName: '1.2'}, with quotes
                            // kept. "sdkVersion:'21'" has one token and is stored as the string
                            // "'21'".
                            if (filterLinesArr != null && filterLinesArr.Length > 1)
                            {
                                Dictionary<string, string> tValueDic = new Dictionary<string, string>();
                                foreach (var valueItem in filterLinesArr)
                                {
                                    // A token without "=", or with an empty side, yields fewer
                                    // than two pieces and is skipped.
                                    var resultValueLine = valueItem.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                                    if (resultValueLine != null && resultValueLine.Length > 1)
                                    {
                                        tValueDic.Add(resultValueLine.First(), resultValueLine[1]);
                                    }
                                }
                                resultDic.Add(filterArgument[i], tValueDic);
                            }
                            else
                            {
                                resultDic.Add(filterArgument[i], tempValue);
                            }

                        }
                    }
                }
            }
            return resultDic;
        }

        /// <summary>
        /// Returns the full path of the named file in the startup folder. Returns an empty string
        /// when the folder is unknown or the file is absent.
        /// </summary>
        private static string getLocationApkPath(string apkFullName)
        {
            string apkCalrivioFullPath = "";
            string startupPath = AaptHelper.GetStartupPath();
            if (!string.IsNullOrEmpty(startupPath))
            {
                apkCalrivioFullPath = Path.Combine(startupPath, apkFullName);
                if (!File.Exists(apkCalrivioFullPath))
                {
                    Trace.TraceInformation("apk file not exist!");
                    apkCalrivioFullPath = "";
                }
            }
            return apkCalrivioFullPath;
        }

        /// <summary>
        /// Kills each process reported under the name. Any exception is swallowed, and because the
        /// catch sits outside the loop, one failure stops the remaining kills.
        /// </summary>
        public static void KillProgram(string programName)
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(programName);
                if (processes != null && processes.Count() > 0)
                {
                    foreach (var item in processes)
                    {
                        item.Kill();
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
