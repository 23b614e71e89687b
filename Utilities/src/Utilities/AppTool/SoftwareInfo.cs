using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Utilities.AppTool
{
    public class SoftwareInfo
    {
        private static SoftwareInfo _instence = null;

        public static string VersionNumber { get; set;}
        public static string ProductDetailName { get; set; }
        public static string VersionGANumber { get; set; }
        public static object CurrentLang { get; set; }
        public static readonly  string RunIncName = "calriVio";
        //CIG Path
        private static List<string> _calrivioConfigList = new List<string>();
        private static string _defCigPath = "http://203.0.113.61";

        private static string _productName = "";
        private static string _calrivioDevicePath = "";
        public static bool IsDownloadCig = false;
        private static int itunesCigOffset = 0;

        private static bool _isSupportIPod = true;
        private static bool _isSupportMultiDevice = false;
        private static bool _isSupportWifi = false;
        private static bool _isSupportIOS = true;
        private static bool _isSupportJailbreak = false;
        private static string _appName = "PhoneTrans";

        /// <summary>
        /// The app name
        /// </summary>
        public static string ProgramAppName { get; set; }
        public static List<string> CalrivioConfigList
        {
            get { return _calrivioConfigList; }
            set { _calrivioConfigList = value; }
        }
        /// <summary>
        /// Def URL
        /// </summary>
        public static string DefCigPath
        {
            get { return _defCigPath; }
            set { _defCigPath = value; }
        }
        /// <summary>
        /// Software Product Name
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
        }
        /// <summary>
        /// Log File
        /// </summary>
        public static string CalrivioDevicePath
        {
            // Computed on first read. If the application data path is empty or setup throws, the
            // value stays empty and the next read tries again.
            get
            {
                if (String.IsNullOrEmpty(_calrivioDevicePath))
                {
                    SetCalrivioLogPath();
                }
                return _calrivioDevicePath;
            }
            set { _calrivioDevicePath = value; }
        }
        public static int iTunesCigOffset
        {
            get { return itunesCigOffset; }
            set { itunesCigOffset = value; }
        }
        /// <summary>
        /// Is support iPod
        /// </summary>
        public bool IsSupportIPod
        {
            get { return _isSupportIPod; }
        }
        /// <summary>
        /// Is support multi - device
        /// </summary>
        public bool IsSupportMultiDevice
        {
            get { return _isSupportMultiDevice; }
        }
        /// <summary>
        /// Support WIFI transfer
        /// </summary>
        public bool IsSupportWifi
        {
            get { return _isSupportWifi; }
            set { _isSupportWifi=value;}
        }
        /// <summary>
        /// Support iOS 
        /// </summary>
        public bool IsSupportIOS 
        {
            get { return _isSupportIOS; }
        }
        /// <summary>
        /// Is support Jailbreak
        /// </summary>
        public bool IsSupportJailbreak
        {
            get { return _isSupportJailbreak; }
            set { _isSupportJailbreak = value; }
        }
        public string AppName
        {
            get { return _appName; }
        }
        /// <summary>
        /// InitProgramInfo runs only when the instance is first created, so the five addresses are
        /// added once. Static members read before this call see an empty CalrivioConfigList and a
        /// null ProgramAppName.
        /// </summary>
        public static SoftwareInfo getInstence()
        {
            if (_instence != null)
            {
                return _instence;
            }
            else
            {
                _instence = new SoftwareInfo();
                InitProgramInfo();
                return _instence;
            }
        }

        /// <summary>
        /// Initial software configure information
        /// </summary> 
        private static void InitProgramInfo()
        {
             ProgramAppName = "PhoneTrans";
            //Init read config info
            _productName = ProgramAppName;
            _isSupportMultiDevice = true;
            // Order matters: GetServiceAddress uses these positions as retry indices.
            CalrivioConfigList.Add("http://203.0.113.61");
            CalrivioConfigList.Add("http://config-one.example");
            CalrivioConfigList.Add("http://config-two.example");
            CalrivioConfigList.Add("http://config-three.example");
            CalrivioConfigList.Add("http://config-four.example/");
        }

        /// <summary>
        /// Index into CalrivioConfigList for the caller's next attempt. It must not be negative.
        /// When it equals the list count, the result is an empty string, which marks that every
        /// listed address has been tried. When the list is empty or the index is past the end, the
        /// result falls back to DefCigPath.
        /// </summary>
        public static string GetServiceAddress(int addressCount)
        {
            string cigPath = "";
            if (CalrivioConfigList.Count>0)
            {
                // The empty-string return is checked before the fallback. Without that order, a
                // caller stepping through the list would get DefCigPath at the end instead of a
                // stop signal.
                if (addressCount == CalrivioConfigList.Count)
                {
                    return "";
                }
                else if (addressCount < CalrivioConfigList.Count)
                {
                    cigPath = CalrivioConfigList[addressCount];
                }
            }
            else
            {
                Trace.TraceInformation("Calrivio Config Path List Is Null.");
            }

            if (!(String.IsNullOrEmpty(cigPath)))
            {
                if (!(cigPath.EndsWith("/")))
                {
                    cigPath = cigPath + "/";
                }
            }
            else
            {
                cigPath = SoftwareInfo.DefCigPath;
            }
            return cigPath;
        }

        /// <summary>
        /// Creates the ErrorLog folder if needed and points the path at imobiledevice.log inside
        /// it. Any exception is swallowed, leaving _calrivioDevicePath unchanged.
        /// </summary>
        private static void SetCalrivioLogPath()
        {
            try
            {
                string appDataPath = ApplicationTool.GetAPPDATAPath();
                if (!String.IsNullOrEmpty(appDataPath))
                {
                    string logPath = System.IO.Path.Combine(appDataPath, "ErrorLog");
                    if (!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }
                    _calrivioDevicePath = Path.Combine(logPath, "imobiledevice.log");

                }
            }
            catch
            {
            }


        }


 
    
    }
}
