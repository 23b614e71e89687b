/*
 * Supplies the licensing endpoints and machine-level helpers used by RegisterManager. A
 * lock-guarded single instance derives a machine identifier from WMI or the registry, converts
 * quota indexes to device counts, reads the current time from web server Date headers and checks
 * connectivity through wininet. Each identifier mode caches its result in its own instance field,
 * but all modes also write the static ProcessID, which the default mode reuses. The order of calls
 * with different flags therefore affects what later calls return.
 */
using Microsoft.Win32;
using Service.DllResSvrLibrary.Model;
using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using Utilities.AppTool;
using System.Security.Cryptography;

namespace Service.DllResSvrLibrary.Resister
{
    public class RegisterTools
    {
        internal static string Host = "https://licensing.example/";

        /// <summary>
        /// Built by plain string concatenation and evaluated once when the class is first
        /// initialized.
        /// </summary>
        internal static readonly string conifgpath = ApplicationTool.GetAppConfigSaveFolderPath() + "Record";


        /// <summary>
        /// Each URL is a format string whose {0} RegisterManager fills with Host; Host already ends
        /// with a slash, so the path joins directly.
        /// </summary>
        internal static readonly string activiteUrl = "{0}api/v3/activation";
        internal static readonly string bindUrl = "{0}api/v3/bind";
        internal static readonly string ConsumeUrl = "{0}api/v3/consume";
        internal static readonly string checkUrl = "{0}api/v3/check";

        #region 线程安全单例模式


        private static object _objLock = new object();
        /// <summary>
        /// 单例
        /// </summary>
        private static RegisterTools _instence = null;

        /// <summary>
        /// 线程安全
        /// </summary>
        /// <returns></returns>
        public static RegisterTools GetInstence()
        {
            // The lock makes the null check and the creation one step, so concurrent first calls
            // still share a single instance.
            lock (_objLock)
            {
                if (_instence == null)
                {
                    _instence = new RegisterTools();
                    return _instence;
                }
                else
                {
                    return _instence;
                }
            }
        }
        #endregion

        public string Lang {
            get;set;
        } = "en";

        /// <summary>
        /// Static, so the last computed identifier is shared by every mode, and the default mode
        /// reuses whatever an earlier call left here.
        /// </summary>
        private static string ProcessID = null;
        /// <summary>
        /// Per-mode caches: regComputerID for the MD5 hash, newComputerID for the string hash code,
        /// oldComputerID for the volume or registry value; an empty string means not yet computed.
        /// </summary>
        private string regComputerID = "";
        private string newComputerID = "";
        private string oldComputerID = "";
        /// <summary>
        /// 获取本机机器ID
        /// </summary>
        /// <returns></returns>
        public string GetComputerCpuID(bool isUseNewWay = false, bool isUseNewHash = false)
        {

            // Default mode: return the cached value, else try the C: volume serial number, then
            // the Windows ProductId registry value.
            if (!isUseNewWay)
            {
                if (!string.IsNullOrEmpty(oldComputerID)) {
                    return oldComputerID;
                }
                if (string.IsNullOrEmpty(ProcessID))
                {
                    try
                    {
                        // If the WMI lookup or its property read throws, the error is traced and
                        // the registry fallback below runs.
                        ManagementObject mo = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
                        ProcessID = mo.Properties["VolumeSerialNumber"].Value.ToString().Trim();
                    }
                    catch(Exception e)
                    {
                        Trace.TraceError("Get computer id failed, message:" + e.Message);
                    }
                }
                if (string.IsNullOrEmpty(ProcessID))
                {

                    try
                    {
                        // GetValue returns the empty default when the value is missing and null
                        // when the key is missing; the IsNullOrEmpty checks treat both as not
                        // found.
                        ProcessID = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductId", "");
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError($"GetComputerCpuID method,Registry.GetValue Message:{e.Message},Stack:{e.StackTrace}");
                    }
                }
                // An empty result is stored too, but because it is empty the next call tries the
                // lookups again.
                oldComputerID = ProcessID;

            }
            else
            {
                // New mode: each hash variant has its own cache, checked before any WMI query.
                if (isUseNewHash)
                {
                    if (!string.IsNullOrEmpty(regComputerID))
                    {
                        return regComputerID;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(newComputerID))
                    {
                        return newComputerID;
                    }
                }
                try
                {

                    // Each call takes the first readable value of that WMI class; a class with no
                    // instances or no readable property contributes an empty string.
                    string cpuInfo = identifier("Win32_Processor", "ProcessorId");
                    string boardInfo = identifier("Win32_BaseBoard", "SerialNumber");
                    string biosInfo = identifier("Win32_BIOS", "SerialNumber");
                    string diskInfo = identifier("Win32_DiskDrive", "SerialNumber");
                    if (IsCheckVersion())
                    {
                        diskInfo = "";
                    }
                    Console.WriteLine("CPU ID:" + cpuInfo);
                    Console.WriteLine("主板 ID:" + boardInfo);
                    Console.WriteLine("BIOS ID:" + biosInfo);
                    Console.WriteLine("Disk ID:" + diskInfo);




                    // The four values are joined without separators before hashing, e.g. A1, B2,
                    // C3 and D4 become A1B2C3D4.
                    var _hashCode = cpuInfo + boardInfo + biosInfo + diskInfo;
                    if (isUseNewHash)
                    {
                        // GetMD5WithString turns the joined text into a 32-character lowercase hex
                        // string.
                        ProcessID = GetMD5WithString(_hashCode);//new way
                    }
                    else
                    {
                        // The string hash code is rendered as a signed decimal, so the result can
                        // begin with a minus sign.
                        ProcessID = _hashCode.GetHashCode().ToString();//old way
                    }


                    // Traced at error level on every successful computation, with all four inputs
                    // and the resulting identifier.
                    Trace.TraceError($"GetComputerCpuID isUseNewHash:{isUseNewHash} === mac:{cpuInfo},{boardInfo},{biosInfo},{diskInfo} ==== macMD:{ProcessID}");

                }
                catch (Exception e)
                {
                    Trace.TraceError("GetComputerCpuID Exception:" + e.Message);
                }
                // If hashing threw before assigning, ProcessID still holds any earlier call's
                // value; only when it is empty does the Win32_ComputerSystemProduct UUID become
                // the fallback.
                if (string.IsNullOrEmpty(ProcessID))
                {
                    ProcessID = GetSystemId();
                }


                // Stores the result in the slot for the requested hash so the next call in that
                // mode returns early.
                if (isUseNewHash)
                {
                    regComputerID = ProcessID;
                }
                else
                {
                    newComputerID = ProcessID;
                }
            }
            return ProcessID;
        }

        private bool IsCheckVersion()
        {
            return false;
        }

        /// <summary>
        /// Scans instances in order and stops at the first whose property converts to a string; a
        /// null property throws inside the try and that instance is skipped. A failure in
        /// GetInstances itself reaches the caller's catch.
        /// </summary>
        private string identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// MD5 always yields 16 bytes, each written as two lowercase hex digits, so the result is
        /// always 32 characters long.
        /// </summary>
        public static string GetMD5WithString(string input)
        {
            MD5 md5Hash = MD5.Create();
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// Returns the UUID of the last result the query yields, or null if the query fails or
        /// returns nothing.
        /// </summary>
        private string GetSystemId()
        {
            string uuid = null;

            try
            {
                using (ManagementObjectSearcher query = new ManagementObjectSearcher(new SelectQuery("select * from Win32_ComputerSystemProduct")))
                {

                    foreach (ManagementBaseObject mgntObj in query.Get())
                    {

                        // Each management object is disposed right after its UUID is read.
                        using (mgntObj)
                        {
                            uuid = mgntObj["UUID"].ToString();
                        }

                    }

                }
            }
            catch (Exception e)
            {
                Trace.TraceError("GetSystemId Exception:" + e.Message);
            }
            return uuid;
        }

        /// <summary>
        /// Maps an index to a device count: -1 and 0 give 1, 1 to 4 give the index plus one, 5 to 8
        /// give 10, 20, 60 and 100, 9 gives int.MaxValue, and any other value gives 0.
        /// </summary>
        public int QuotaConvert(int quotaValue)
        {
            int device_quota = 0;
            switch (quotaValue)
            {
                case -1: device_quota = 1; break;
                case 0: device_quota = 1; break;
                case 1: device_quota = 2; break;
                case 2: device_quota = 3; break;
                case 3: device_quota = 4; break;
                case 4: device_quota = 5; break;
                case 5: device_quota = 10; break;
                case 6: device_quota = 20; break;
                case 7: device_quota = 60; break;
                case 8: device_quota = 100; break;
                case 9: device_quota = int.MaxValue; break;
            }
            return device_quota;
        }



        /// <summary>
        /// Asks each site in turn and keeps the first response that carries a Date header; a failed
        /// request resets the result to null and moves on, so null means no site answered with a
        /// date.
        /// </summary>
        public DateTime? GetHttpWebDate(int TimeZone = -1)
        {
            DateTime? result = null;
            string[] webAddressArr = new string[] {
            "http://www.apple.com",
            "http://www.microsoft.com/",
            "http://www.bing.com",
            "http://www.google.com" };
            if (webAddressArr != null && webAddressArr.Count() > 0)
            {
                for (int i = 0; i < webAddressArr.Count(); i++)
                {
                    try
                    {
                        WebHeaderCollection response = ((HttpWebResponse)((HttpWebRequest)System.Net.WebRequest.Create(new Uri(webAddressArr[i]))).GetResponse()).Headers;
                        if (response != null && response.Count > 0)
                        {
                            string dateStr = response.Get("Date");
                            if (!string.IsNullOrEmpty(dateStr))
                            {
                                // TimeZone -1 returns the date as local time; any other value
                                // converts it to UTC and adds that many hours, e.g. 8 gives UTC
                                // plus 8 hours.
                                if (TimeZone == -1)
                                {
                                    // Parsed with the en-US culture because the header uses
                                    // English day and month names.
                                    var dateTemp = Convert.ToDateTime(dateStr, new System.Globalization.CultureInfo("en-US"));
                                    result = dateTemp.ToLocalTime();
                                }
                                else
                                {
                                    var dateTemp = Convert.ToDateTime(dateStr, new System.Globalization.CultureInfo("en-US"));
                                    dateTemp = dateTemp.ToUniversalTime();
                                    result = dateTemp.AddHours(TimeZone);
                                }
                                break;
                            }
                        }

                    }
                    catch (Exception)
                    {
                        result = null;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Imports wininet's connection-state call; VerifyInternetConnected passes its boolean
        /// through and ignores the returned flags.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(ref int dwFlag, int dwReserved);
        /// <summary>
        /// 验证网络是否连通
        /// </summary>
        /// <returns></returns>
        public bool VerifyInternetConnected()
        {
            int dw = 0;
            //如果能联通外网则返回True，否则返回False
            if (InternetGetConnectedState(ref dw, 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 获取当前时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetDateTimeNow()
        {
            // Prefers a web server's clock and uses the local clock only when every site fails, so
            // this call can block on several network requests.
            var httpTime = GetInstence().GetHttpWebDate(-1);
            if (!httpTime.HasValue)
            {
                return DateTime.Now;
            }
            else
            {
                return httpTime.GetValueOrDefault();
            }
        }


    }
}
