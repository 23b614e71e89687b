/*
 * Reads the Windows registry and a list of PnP device entries to judge whether a device with a
 * given VID/PID string is set up for USB debugging. GetVIDValue cuts the input down to its VID
 * token, which is lowercased and matched against registry names. CheckWinUSBDebugModelStatus tries
 * three sources in turn: the PnP list for an ADB or WinUSB entry, then the WinUSB service's Enum
 * values, and finally GetWinADBDriverStatus. GetWinUSBRegistryData and GetWinADBDriverStatus walk
 * the Enum\USB tree, from vendor key to instance key, looking for a WinUSB service or an ADB-like
 * device description. Results come back as integer or string codes, and failure to open the top
 * key is caught and treated as not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.AndroidSupport;
using Core.AndroidSupport.Model;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace Core.AndroidSupport
{
    public static class WinUSBRegistry
    {
        /// <summary>
        /// Returns null for empty input, "" when no VID part is found, and otherwise the VID token.
        /// For example, "VID_0B05&amp;PID_77D2" matches the regex and gives "VID_0B05". A lowercase
        /// "vid_0b05&amp;pid_77d2" misses the uppercase pattern, so it is split on '&amp;' and
        /// "vid_0b05" is returned.
        /// </summary>
        static string GetVIDValue(string VPID)
        {
            if (string.IsNullOrEmpty(VPID))
            {
                return null;
            }
            string tempStr = "";
            // Matches "VID_" followed by four characters from the class, which covers uppercase
            // hex digits.
            Match m = Regex.Match(VPID, @"VID_[0-9|A-F]{4}");
            if (m.Success)
            {
                tempStr = m.Value;
            }
            if (string.IsNullOrEmpty(tempStr))
            {
                tempStr = VPID;
            }
            string vidvalue = "";
            // tempStr is either the regex match, which has no '&', or the whole input when the
            // match failed.
            if (tempStr.Contains("&"))
            {
                string[] temp = tempStr.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
                if (temp != null && temp.Count() > 0)
                {
                    foreach (string key in temp)
                    {
                        if (key.Contains("VID") || key.Contains("vid"))
                        {
                            vidvalue = key;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (tempStr.Contains("VID") || tempStr.Contains("vid"))
                {
                    vidvalue = tempStr;
                }
            }

            return vidvalue;
        }
        //Android-execution: "SYSTEM\\CurrentControlSet\\Services\\WINUSB\\Enum" contain Android execution;
        public static int CheckWinUSBDebugModelStatus(string VPID, List<UsbPnPEntityInfo> usbPnpEntityList)
        {
            // Returns -1 for missing input, a VPID with no VID token, or a WinUSB Enum key with no
            // values. Returns 0 when any check finds a debugging interface, and 2 when none does
            // and GetWinADBDriverStatus returns "". Otherwise it returns 1, which covers that
            // method's "0001" and "0002" codes and a matched key name.
            if (string.IsNullOrEmpty(VPID) || usbPnpEntityList == null)
            {
                return -1;
            }
            //vidvalue vid_18d1;
            string vidvalue = "";
            // Unlike GetVIDValue there is no fallback here: a VPID without an uppercase VID_xxxx
            // token returns -1 at once.
            Match m = Regex.Match(VPID, @"VID_[0-9|A-F]{4}");
            if (m.Success)
            {
                vidvalue = m.Value;
            }
            else
            {
                return -1;
            }
            // Lowercased because the registry values are compared in lower case; for example,
            // VID_18D1 becomes vid_18d1.
            string vidStr = vidvalue.ToLower();
            string RegistryPath = "SYSTEM\\CurrentControlSet\\Services\\WINUSB\\Enum";
            int count = 0;

            // First check: any PnP entry whose name or description mentions adb, in either of the
            // two casings, counts at once.
            UsbPnPEntityInfo usbPnpEntity = usbPnpEntityList.Find(u => u.Name.Contains("adb") || u.Name.Contains("ADB")
               || u.Description.Contains("adb") || u.Description.Contains("ADB"));
            if (usbPnpEntity != null)
            {
                count++;
            }
            else
            {
                // Otherwise only the first entry bound to the WinUSB service is tested; it counts
                // unless its name or description contains HDB.
                usbPnpEntity = usbPnpEntityList.Find(u => u.Service == "WINUSB" || u.Service == "winusb");
                if (usbPnpEntity != null && !usbPnpEntity.Description.Contains("HDB") && !usbPnpEntity.Name.Contains("HDB"))
                {
                    count++;
                }
            }

            // Registry fallback, used only when the PnP list gave nothing.
            if (count <= 0)
            {
                RegistryKey rk = null;
                try
                {
                    rk = Registry.LocalMachine.OpenSubKey(RegistryPath);
                    if (rk != null)
                    {
                        string[] keys = rk.GetValueNames();
                        if (keys == null || keys.Count() == 0)
                        {
                            return -1;
                        }
                        List<string> SearchKeys = new List<string>();
                        //"Count" "NextInstance"
                        foreach (string key in keys)
                        {
                            // These two names are skipped. The other values are read as device
                            // instance paths and kept when they contain the lowercased VID.
                            if (key == "Count" || key == "NextInstance")
                            {
                                continue;
                            }
                            object obj = rk.GetValue(key);
                            if (obj != null)
                            {
                                string vals = obj.ToString();
                                if (!string.IsNullOrEmpty(vals) && vals.ToLower().Contains(vidStr))
                                {
                                    SearchKeys.Add(vals);
                                }
                            }
                        }
                        if (SearchKeys != null && SearchKeys.Count > 0)
                        {
                            foreach (string values in SearchKeys)
                            {
                                // Each kept path is matched against PNPDeviceID ignoring case. The
                                // first match that uses the winusb service and has no HDB in its
                                // name or description counts and ends the loop.
                                UsbPnPEntityInfo usbEntity = usbPnpEntityList.Find(u => u.PNPDeviceID.ToLower() == values.ToLower());
                                if (usbEntity != null && (!string.IsNullOrEmpty(usbEntity.Service)) && usbEntity.Service.ToLower() == "winusb" && !usbEntity.Description.Contains("HDB") && !usbEntity.Name.Contains("HDB"))
                                {
                                    count++;
                                    break;
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    rk = null;
                }
            }

            if (count <= 0)
            {
                // Last resort, reached when both the PnP list and the WinUSB enumeration found
                // nothing.
                string adbRes = GetWinADBDriverStatus(VPID, usbPnpEntityList);
                if (string.IsNullOrEmpty(adbRes))
                {
                    return 2;
                }
            }

            //Only by USB debugging Enable;
            if (count > 0)
            {
                return 0;
            }
            return 1;
        }

        //ret:0 is vaild registry;1 Invaild;-1:query error;
        public static int GetWinUSBRegistryData(string VPID, List<UsbPnPEntityInfo> usbPnpEntityList)
        {
            if (string.IsNullOrEmpty(VPID))
            {
                return -1;
            }
            // Uses the VID token, for example "VID_0B05" from "VID_0B05&PID_77D2". It is
            // lowercased below and matched as a substring of each key name under Enum\USB, so
            // every PID of that vendor is searched.
            string vidvalue = GetVIDValue(VPID);
            if (string.IsNullOrEmpty(vidvalue))
            {
                return -1;
            }
            bool IsVaildExit = false;
            string RegistryPath = "SYSTEM\\CurrentControlSet\\Enum\\USB";
            RegistryKey rkUsb = null;
            try
            {
                // A failure to open the key is caught and leaves it null, which gives -1.
                rkUsb = Registry.LocalMachine.OpenSubKey(RegistryPath);
            }
            catch (Exception ex)
            {

            }
            if (rkUsb != null)
            {
                string vidStr = vidvalue.ToLower();
                List<string> keyNames = new List<string>();
                // Key names look like "VID_18D1&PID_4EE7" and are lowercased before the
                // comparison.
                string[] rkUsbSubKey = rkUsb.GetSubKeyNames();
                if (rkUsbSubKey == null || rkUsbSubKey.Count() == 0)
                {
                    return -1;
                }
                foreach (string val in rkUsbSubKey)
                {
                    if (!string.IsNullOrEmpty(val) && val.ToLower().Contains(vidStr))
                    {
                        keyNames.Add(val);
                    }
                }
                if (keyNames != null && keyNames.Count > 0)
                {
                    bool IsSetWinUSB = false;
                    foreach (string subKey in keyNames)
                    {
                        // Stops the outer loop once any instance has been found using WinUSB.
                        if (IsSetWinUSB)
                        {
                            break;
                        }
                        string tempPath = RegistryPath + "\\" + subKey;
                        // Keys that cannot be opened are skipped; the instance subkeys of each
                        // vendor key are scanned in the order the registry returns them.
                        RegistryKey rk = Registry.LocalMachine.OpenSubKey(tempPath);
                        if (rk != null)
                        {
                            string[] subKeys = rk.GetSubKeyNames();
                            if (subKeys != null && subKeys.Count() > 0)
                            {

                                foreach (string sub in subKeys)
                                {
                                    if (IsSetWinUSB)
                                    {
                                        break;
                                    }
                                    string subPath = tempPath + "\\" + sub;
                                    RegistryKey rkSub = Registry.LocalMachine.OpenSubKey(subPath);
                                    if (rkSub != null)
                                    {
                                        string[] subKeysVal = rkSub.GetValueNames();
                                        // Only instance keys that have a Service value are
                                        // inspected; the test is a case-insensitive substring
                                        // match on "winusb".
                                        if (subKeysVal != null && subKeysVal.Count() > 0 && subKeysVal.ToList().Contains("Service"))
                                        {
                                            object obj2 = rkSub.GetValue("Service");
                                            if (obj2 != null)
                                            {
                                                string value = obj2.ToString();
                                                if (!string.IsNullOrEmpty(value))
                                                {
                                                    value = value.ToLower();
                                                    if (value.Contains("winusb"))
                                                    {
                                                        IsSetWinUSB = true;
                                                        IsVaildExit = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Returns 0 when a WinUSB instance was found, and 1 when the vendor's keys
                    // exist but none of them uses WinUSB.
                    if (IsVaildExit)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    // No key name under Enum\USB contains the VID.
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        //HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Enum\USB\VID_XXXX&PID_XXXX\CID\Service
        //Query:string VPID = "VID_0B05&PID_77D2";
        public static string GetWinADBDriverStatus(string VPID, List<UsbPnPEntityInfo> usbPnpEntityList)
        {
            // Returns "0001" for missing input, a VPID with no VID token, a missing or empty
            // Enum\USB key, or no key naming the VID. Returns "" when such keys exist but no
            // instance has a matching DeviceDesc. Otherwise the first matching instance decides
            // the result.
            if (string.IsNullOrEmpty(VPID))
            {
                return "0001";
            }
            string vidvalue = GetVIDValue(VPID);
            if (string.IsNullOrEmpty(vidvalue))
            {
                return "0001";
            }
            string ret = "";
            string RegistryPath = "SYSTEM\\CurrentControlSet\\Enum\\USB";
            RegistryKey rkUsb = null;
            try
            {
                rkUsb = Registry.LocalMachine.OpenSubKey(RegistryPath);
            }
            catch (Exception ex)
            {

            }
            if (rkUsb != null)
            {
                string vidStr = vidvalue.ToLower();
                List<string> keyNames = new List<string>();
                string[] rkUsbSubKey = rkUsb.GetSubKeyNames();
                if (rkUsbSubKey == null || rkUsbSubKey.Count() == 0)
                {
                    return "0001";
                }
                foreach (string val in rkUsbSubKey)
                {
                    if (!string.IsNullOrEmpty(val) && val.ToLower().Contains(vidStr))
                    {
                        keyNames.Add(val);
                    }
                }
                if (keyNames != null && keyNames.Count > 0)
                {
                    bool ExistDeviceDesc = false;
                    foreach (string subKey in keyNames)
                    {
                        if (ExistDeviceDesc)
                        {
                            break;
                        }
                        string tempPath = RegistryPath + "\\" + subKey;
                        // Keys that cannot be opened are skipped; the instance subkeys of each
                        // vendor key are scanned in registry order.
                        RegistryKey rk = Registry.LocalMachine.OpenSubKey(tempPath);
                        if (rk != null)
                        {
                            string[] subKeys = rk.GetSubKeyNames();
                            if (subKeys != null && subKeys.Count() > 0)
                            {

                                foreach (string sub in subKeys)
                                {
                                    if (ExistDeviceDesc)
                                    {
                                        break;
                                    }
                                    string subPath = tempPath + "\\" + sub;
                                    RegistryKey rkSub = Registry.LocalMachine.OpenSubKey(subPath);
                                    if (rkSub != null)
                                    {
                                        string[] subKeysVal = rkSub.GetValueNames();
                                        if (subKeysVal != null && subKeysVal.Count() > 0 && subKeysVal.ToList().Contains("DeviceDesc"))
                                        {
                                            object obj2 = rkSub.GetValue("DeviceDesc");
                                            if (obj2 != null)
                                            {
                                                string value = obj2.ToString();
                                                if (!string.IsNullOrEmpty(value))
                                                {
                                                    value = value.ToLower();
                                                    // Substring tests on the lowercased DeviceDesc. The
                                                    // first instance that passes ends both loops,
                                                    // whether or not the PnP lookup below succeeds.
                                                    if (value.Contains("oem") || value.Contains("android composite") || value.Contains("interface") || value.Contains("adb"))
                                                    {
                                                        ExistDeviceDesc = true;
                                                        // Builds "vendor key\instance key", for example
                                                        // "VID_0B05&PID_77D2\ABC123", and looks for a PnP
                                                        // entry whose PNPDeviceID contains it, ignoring
                                                        // case.
                                                        string key = subKey + "\\" + sub;
                                                        UsbPnPEntityInfo usbPnpEntity = usbPnpEntityList.Find(u => u.PNPDeviceID.ToLower().Contains(key.ToLower()));
                                                        if (usbPnpEntity != null)
                                                        {
                                                            // Returns the vendor/product key name when a
                                                            // matching PnP entry exists, and "0002" when the
                                                            // device appears only in the registry.
                                                            ret = subKey;
                                                        }
                                                        else
                                                        {
                                                            ret = "0002";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return ret;
                }
                else
                {
                    return "0001";
                }
            }
            else
            {
                return "0001";
            }
        }
    }
}
