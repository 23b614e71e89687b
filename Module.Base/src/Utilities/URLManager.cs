/*
 * Singleton that builds language-specific store purchase URLs with tracking query parameters, and
 * records a tracing label for the page a purchase starts from. The constructor reads the product
 * version from resources, fills a PageType-to-swid table and derives an OS string from the Windows
 * version. SetBuyURL records the page type, sets the tracing label and stores the built URL in the
 * static LastBuyURL. GetBuyURL can also be called on its own: it looks up the swid, picks a store
 * address from the current culture name and appends the query string.
 */
using Core.Tracing;
using Project.Enums.Control;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Utilities.Win32;

namespace Module.Base.Utilities
{
    public class URLManager
    {
        /// <summary>
        /// Created lazily by Instance. _lockInit, declared at the end of the class, guards that
        /// creation.
        /// </summary>
        private static URLManager uRLManager;
        #region url_Buy
        /// <summary>
        /// One store address per language. GetBuyURL falls back to the English one for any culture
        /// it doesn't match.
        /// </summary>
        private const string _url_Buy_EN = "https://www.calrivio.com/go/store.php";
        private const string _url_Buy_JP = "https://www.calrivio.jp/go/store.php";
        private const string _url_Buy_DE = "https://www.calrivio.com/de/go/store.php";
        private const string _url_Buy_FR = "https://www.calrivio.com/fr/go/store.php";
        private const string _url_Buy_AR = "https://www.calrivio.com/ar/go/store.php";
        private const string _url_Buy_ES = "https://www.calrivio.com/es/go/store.php";
        #endregion
        #region url_Parameters
        /// <summary>
        /// This default is replaced in the constructor by InitOS, which appends a Windows version
        /// suffix when the version string parses.
        /// </summary>
        public string URL_SystemOS { get; set; } = "win64";
        public string URL_Version { get; set; }
        /// <summary>
        /// Appended to the query as it is. If it is never set it is null, and the parameter comes
        /// out empty, as in "&amp;source=&amp;swid=".
        /// </summary>
        public string URL_Source { get; set; }
        /// <summary>
        /// Overwritten on every GetBuyURL call, so it holds the swid of the last URL built.
        /// </summary>
        public string URL_Swid { get; set; }
        public string URL_Sid { get; set; }
        /// <summary>
        /// A page type not added in InitSwid makes GetBuyURL throw KeyNotFoundException.
        /// </summary>
        private Dictionary<PageType, string> SwidDictionary;
        #endregion
        public PageType LastPageType { get; private set; }
        /// <summary>
        /// Static, while the other state belongs to the instance. SetBuyURL writes it here, and the
        /// public setter lets other code write it too.
        /// </summary>
        public static string LastBuyURL { get; set; }
        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists. The
        /// inner test stops two threads that both passed the outer test from each creating an
        /// instance.
        /// </summary>
        public static URLManager Instance
        {
            get
            {
                if (uRLManager == null)
                {
                    lock (_lockInit)
                    {
                        if (uRLManager == null)
                        {
                            uRLManager = new URLManager();
                        }
                    }
                }
                return uRLManager;
            }
        }
        #region Constructor
        private URLManager()
        {
            // Read once here and appended as the v parameter to every URL built afterwards.
            URL_Version = Resource.Utilities.ResourceManager.GetResourceValue("Product_Version_GA");
            InitTackingParameters();
        }
        #endregion
        #region Init
        private void InitTackingParameters()
        {
            InitSwid();
            InitOS();
        }
        /// <summary>
		/// 初始化swid
		/// </summary>
		private void InitSwid()
        {
            // Dictionary.Add throws on a duplicate key, so each page type may be added only once.
            SwidDictionary = new Dictionary<PageType, string>();
            SwidDictionary.Add(PageType.Activate, "00");
            SwidDictionary.Add(PageType.Activate_Recovery, "0001");
            SwidDictionary.Add(PageType.Activate_Extract, "0002");
            SwidDictionary.Add(PageType.Activate_Remove, "0003");
            SwidDictionary.Add(PageType.Activate_Bypass, "0004");
            SwidDictionary.Add(PageType.Activate_Fix, "0005");
            SwidDictionary.Add(PageType.Activate_Reinstall, "0006");
            SwidDictionary.Add(PageType.Activate_Clean, "0007");
            SwidDictionary.Add(PageType.Recovery_Lock, "01");
            SwidDictionary.Add(PageType.Recovery_Activate, "0100");
            SwidDictionary.Add(PageType.Recovery_WhatsApp_ToPC, "010101");
            SwidDictionary.Add(PageType.Recovery_WhatsApp_ToDevice, "010102");
            SwidDictionary.Add(PageType.Recovery_DeviceData_Quick_ToPC, "010201");
            SwidDictionary.Add(PageType.Recovery_DeviceData_Quick_ToDevice, "010202");
            SwidDictionary.Add(PageType.Recovery_DeviceData_Deep_ToPC, "010301");
            SwidDictionary.Add(PageType.Recovery_DeviceData_Deep_ToDevice, "010302");
            SwidDictionary.Add(PageType.Recovery_SDCard_ToPC, "0104");
            SwidDictionary.Add(PageType.Extract_Lock, "02");
            SwidDictionary.Add(PageType.Extract_Activate, "0200");
            SwidDictionary.Add(PageType.Extract_BrokenDevice, "0201");
            SwidDictionary.Add(PageType.Extract_GoogleWhatsApp_ToPC, "020211");
            SwidDictionary.Add(PageType.Extract_GoogleWhatsApp_ToDevice, "020212");
            SwidDictionary.Add(PageType.Extract_GoogleBackup_ToPC, "020221");
            SwidDictionary.Add(PageType.Extract_GoogleBackup_ToDevice, "020222");
            SwidDictionary.Add(PageType.Extract_GoogleBackup_WiFi_View, "020223");
            SwidDictionary.Add(PageType.Extract_GoogleCloud_ToPC, "020231");
            SwidDictionary.Add(PageType.Extract_GoogleCloud_ToDevice, "020232");
            SwidDictionary.Add(PageType.Extract_SIMCard_ToPC, "020301");
            SwidDictionary.Add(PageType.Extract_SIMCard_ToDevice, "020302");
            SwidDictionary.Add(PageType.Remove_Lock, "03");
            SwidDictionary.Add(PageType.Remove_Activate, "0300");
            SwidDictionary.Add(PageType.Remove_Feature, "0301");
            SwidDictionary.Add(PageType.ByPass_Lock, "04");
            SwidDictionary.Add(PageType.ByPass_Activate, "0400");
            SwidDictionary.Add(PageType.ByPass_Feature, "0401");
            SwidDictionary.Add(PageType.Fix_Lock, "05");
            SwidDictionary.Add(PageType.Fix_Activate, "0500");
            SwidDictionary.Add(PageType.Fix_Feature, "0501");
            SwidDictionary.Add(PageType.ReinstallOS_Lock, "06");
            SwidDictionary.Add(PageType.ReinstallOS_Activate, "0600");
            SwidDictionary.Add(PageType.ReinstallOS_Upgrade, "0601");
            SwidDictionary.Add(PageType.ReinstallOS_Reinstall, "0602");
            SwidDictionary.Add(PageType.CleanSystem_Lock, "07");
            SwidDictionary.Add(PageType.CleanSystem_Activate, "0700");
            SwidDictionary.Add(PageType.CleanSystem_Feature, "0701");
        }

        private void InitOS()
        {
            // For example, 64-bit Windows reporting "10.0.19045" gives Major 10 and Minor 0, so
            // osMinor is "10" and URL_SystemOS is "win64.10". If the string doesn't parse, the
            // result is just "win64" or "win32".
            string windowsVer = WindowsTool.GetOSInfo("Version");
            Version ver;
            string dllVer = Environment.Is64BitOperatingSystem ? "win64" : "win32";
            if (Version.TryParse(windowsVer, out ver))
            {
                string osMinor = "";
                switch (ver.Major)
                {
                    case 10:
                        // Minor 0 or 1 maps to "10". A higher minor keeps both numbers, so 10.2
                        // gives "10.2".
                        if (ver.Minor <= 1)
                            osMinor = "10";
                        else
                            osMinor = $"{ver.Major}.{ver.Minor}";
                        break;
                    case 6:
                        // 6.1 gives "7", and 6.2 or 6.3 give "8". Any other minor keeps both
                        // numbers, so 6.0 gives "6.0".
                        switch (ver.Minor)
                        {
                            case 1:
                                osMinor = "7";
                                break;
                            case 2:
                            case 3:
                                osMinor = "8";
                                break;
                            default:
                                osMinor = $"{ver.Major}.{ver.Minor}";
                                break;
                        }
                        break;
                    default:
                        // Any other major keeps only the major number, so 5.1 gives "5".
                        osMinor = $"{ver.Major}";
                        break;
                }
                dllVer = $"{dllVer}.{osMinor}";
            }
            URL_SystemOS = dllVer;
        }
        #endregion
        public void SetBuyURL(PageType pageType)
        {
            // LastPageType and the tracing label are set before the URL is built. GetBuyURL also
            // overwrites URL_Swid as a side effect.
            LastPageType = pageType;
            SetTracing(pageType);
            LastBuyURL = GetBuyURL(pageType);
        }
        public string GetBuyURL(PageType pageType)
        {
            // Must run before GetURLTrackingParameters, which reads URL_Swid from the field
            // instead of taking it as an argument.
            URL_Swid = SwidDictionary[pageType];
            string language = Resource.Utilities.LanguageSwitchTool.Instance.CultureName;
            string url = _url_Buy_EN;
            // Each Contains test looks anywhere in the culture name, and the first match in this
            // order wins. "ja-JP" gives the Japanese store, "fr-CA" the French one, and a culture
            // such as "it-IT" the English address.
            if (language.Contains("ja"))
            {
                url = _url_Buy_JP;
            }
            else if (language.Contains("fr"))
            {
                url = _url_Buy_FR;
            }
            else if (language.Contains("de"))
            {
                url = _url_Buy_DE;
            }
            else if (language.Contains("ar"))
            {
                url = _url_Buy_AR;
            }
            else if (language.Contains("es"))
            {
                url = _url_Buy_ES;
            }
            // For example, Recovery_WhatsApp_ToPC on win64.10 yields
            // "?product=dk&feature=recover&os=win64.10&v=", then the version, "&source=" with the
            // source, and "&swid=010101". Values are joined without URL encoding.
            url += GetURLTrackingParameters(pageType);
            return url;
        }
        private string GetURLTrackingParameters(PageType pageType)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("?product=dk");
            string feature = GetFeature(pageType);
            // The feature parameter is left out when GetFeature returns empty. That happens for
            // PageType.Activate and for any name outside the listed prefixes.
            if (!string.IsNullOrEmpty(feature))
            {
                sb.Append("&feature=" + feature);
            }
            sb.Append("&os=" + URL_SystemOS);
            sb.Append("&v=" + URL_Version);
            sb.Append("&source=" + URL_Source);
            sb.Append("&swid=" + URL_Swid);
            return sb.ToString();
        }
		private string GetFeature(PageType pageType)
		{
            string featureStr = string.Empty;
            string pageName = pageType.ToString();
            // Tests run in order and the first match wins. The prefix test uses the enum member
            // name, so renaming a PageType member changes the result. For example, ByPass_Feature
            // gives "bypass" and Activate_Remove gives "unlock".
            if (pageName.StartsWith("Recovery_") || pageType == PageType.Activate_Recovery)
            {
                featureStr = "recover";
            }
            else if (pageName.StartsWith("Extract_") || pageType == PageType.Activate_Extract)
            {
                featureStr = "extract";
            }
            else if (pageName.StartsWith("Remove_") || pageType == PageType.Activate_Remove)
            {
                featureStr = "unlock";
            }
            else if (pageName.StartsWith("ByPass_") || pageType == PageType.Activate_Bypass)
            {
                featureStr = "bypass";
            }
            else if (pageName.StartsWith("Fix_") || pageType == PageType.Activate_Fix)
            {
                featureStr = "fix";
            }
            else if (pageName.StartsWith("CleanSystem_") || pageType == PageType.Activate_Clean)
            {
                featureStr = "clean";
            }
            else if (pageName.StartsWith("ReinstallOS_") || pageType == PageType.Activate_Reinstall)
            {
                featureStr = "reinstall";
            }
            return featureStr;
        }
		/// <summary>
		/// Static and independent of the singleton, so it can be called without an instance. Any
		/// page type not listed in the switch leaves cd8 as an empty string.
		/// </summary>
		public static void SetTracing(PageType pageType)
        {
            string cd8 = "";
            switch (pageType)
            {
                case PageType.Activate:
                case PageType.Activate_Recovery:
                case PageType.Activate_Extract:
                case PageType.Activate_Remove:
                case PageType.Activate_Bypass:
                case PageType.Activate_Fix:
                case PageType.Activate_Reinstall:
                case PageType.Activate_Clean:
                    cd8 = "HP";
                    break;
                case PageType.Recovery_Lock:
                    cd8 = "Lock-Recover";
                    break;
                case PageType.Recovery_Activate:
                    cd8 = "HP-Recover";
                    break;
                case PageType.Recovery_WhatsApp_ToPC:
                case PageType.Recovery_WhatsApp_ToDevice:
                case PageType.Recovery_DeviceData_Quick_ToPC:
                case PageType.Recovery_DeviceData_Quick_ToDevice:
                case PageType.Recovery_DeviceData_Deep_ToPC:
                case PageType.Recovery_DeviceData_Deep_ToDevice:
                case PageType.Recovery_SDCard_ToPC:
                    cd8 = "Feature-Recover";
                    break;
                case PageType.Extract_Lock:
                    cd8 = "Lock-Extract";
                    break;
                case PageType.Extract_Activate:
                    cd8 = "HP-Extract";
                    break;
                case PageType.Extract_BrokenDevice:
                case PageType.Extract_GoogleWhatsApp_ToPC:
                case PageType.Extract_GoogleWhatsApp_ToDevice:
                case PageType.Extract_GoogleBackup_ToPC:
                case PageType.Extract_GoogleBackup_ToDevice:
                case PageType.Extract_GoogleBackup_WiFi_View:
                case PageType.Extract_GoogleCloud_ToPC:
                case PageType.Extract_GoogleCloud_ToDevice:
                case PageType.Extract_SIMCard_ToPC:
                case PageType.Extract_SIMCard_ToDevice:
                    cd8 = "Feature-Extract";
                    break;
                case PageType.Remove_Lock:
                    cd8 = "Lock-Unlock";
                    break;
                case PageType.Remove_Activate:
                    cd8 = "HP-Unlock";
                    break;
                case PageType.Remove_Feature:
                    cd8 = "Feature-Unlock";
                    break;
                case PageType.ByPass_Lock:
                    cd8 = "Lock-Bypass";
                    break;
                case PageType.ByPass_Activate:
                    cd8 = "HP-Bypass";
                    break;
                case PageType.ByPass_Feature:
                    cd8 = "Feature-Bypass";
                    break;
                case PageType.Fix_Lock:
                    cd8 = "Lock-Repair";
                    break;
                case PageType.Fix_Activate:
                    cd8 = "HP-Repair";
                    break;
                case PageType.Fix_Feature:
                    cd8 = "Feature-Repair";
                    break;
                case PageType.ReinstallOS_Lock:
                    cd8 = "Lock-Reinstall";
                    break;
                case PageType.ReinstallOS_Activate:
                    cd8 = "HP-Reinstall";
                    break;
                case PageType.ReinstallOS_Upgrade:
                case PageType.ReinstallOS_Reinstall:
                    cd8 = "Feature-Reinstall";
                    break;
                case PageType.CleanSystem_Lock:
                    cd8 = "Lock-Clean";
                    break;
                case PageType.CleanSystem_Activate:
                    cd8 = "HP-Clean";
                    break;
                case PageType.CleanSystem_Feature:
                    cd8 = "Feature-Clean";
                    break;
            }
            // Overwritten on every call, so it holds the label for the latest page type passed
            // here.
            TracingUserAction.CD8 = cd8;
        }
        /// <summary>
        /// Static field initializers run before Instance is first read, so the lock object exists
        /// even though it is declared last.
        /// </summary>
        private static object _lockInit = new object();
    }
}
