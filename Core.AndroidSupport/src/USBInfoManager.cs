/*
 * Static helpers that pull identifiers out of Windows USB device path strings: the VID/PID segment
 * and a serial number. Each returns an empty string when the expected shape is missing.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;
using Core.AndroidSupport.Model;

namespace Core.AndroidSupport
{
    public class USBInfoManager
    {
        public static string getUsbVPIdByUsbccgp(string dependent)
        {
            string VPID = "";
            // Looks for "USB" followed by two backslashes, as in escaped paths. For example,
            // USB\\VID_18D1&PID_4EE7\\ABC gives VID_18D1&PID_4EE7.
            if (dependent.Contains("USB\\\\"))
            {
                dependent = dependent.Replace("USB\\\\", "");
                VPID = dependent.Substring(0, dependent.IndexOf("\\"));
            }
            return VPID;
        }

        //6&da84fa5&0&2
        //6&da84fa5&0&8
        //Android phone SerNumber is unique, not applicable serNumber with useless information
        public static string getUsbDeviceSerNumber(string dependent)
        {
            string serNumber = "";
            try
            {
                if (dependent.Contains("\\"))
                {
                    // Backslashes become '*' and empty parts are dropped, so single and doubled
                    // separators split the same way. The result must have exactly three parts.
                    dependent = dependent.Replace("\\", "*");
                    string[] temp = dependent.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                    if (temp.Length == 3)
                    {
                        // A third part with no '&' is taken as the serial. Parts containing '&'
                        // give "" unless they equal the one literal below; exceptions also give
                        // "".
                        if (!temp[2].Contains("&"))
                        {
                            serNumber = temp[2];
                        }
                        else if (temp[2] == "6&219500E3&0&000")
                        {
                            serNumber = temp[2];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return serNumber;
        }
    }
}
