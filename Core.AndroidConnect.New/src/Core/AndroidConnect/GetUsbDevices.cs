/*
 * Lists the Plug and Play devices currently present whose device ID carries a VID/PID pair, and
 * reports each one whose vendor maps to a brand. GetDevices builds a WQL query with
 * GetQueryPNPString and runs it through GetManagementObjectCollection. For each entry it first
 * removes a libusbk driver if one is bound, then parses vendor, product and serial number out of
 * the device ID. Entries with a usable serial go out as AdbDevice through DeviceConnectEvent.
 * Other branded entries go out as UsbDevice through UsbDeviceConnectEvent, and unbranded ones only
 * produce a trace warning.
 */
using Core.AndroidConnect.New.Brand;
using Core.Samsung.Service;
using Project.AndroidData.Connect;
using System;
using System.Linq;
using System.Management;

namespace Core.AndroidConnect
{
    public class GetUsbDevices
    {
        /// <summary>
        /// Maps a "VID_xxxx" string to a brand name; an empty or null result means the vendor is
        /// not supported.
        /// </summary>
        BrandTool brandTool;

        /// <summary>
        /// Both events are raised synchronously inside GetDevices, so handlers must be attached
        /// before the call.
        /// </summary>
        public event Action<AdbDevice> DeviceConnectEvent;
        public event Action<UsbDevice> UsbDeviceConnectEvent;

        public GetUsbDevices()
        {
            brandTool = new BrandTool();
        }

        public void GetDevices()
        {
            // Passing zero vendor, zero product and an empty GUID matches every device ID
            // containing "VID_xxxx&PID_xxxx", whatever the class.
            ManagementObjectCollection collection = GetManagementObjectCollection(GetQueryPNPString(0, 0, Guid.Empty));
            // The collection is null when the WMI query threw, and then nothing is reported.
            if (collection != null)
            {
                foreach (var item in collection)
                {
                    System.Diagnostics.Trace.TraceInformation(item["PNPDeviceID"].ToString());
                    try
                    {
                        // For an entry in the "libusbk devices" class, the driver is uninstalled
                        // and the loop waits five seconds before parsing. Any exception here is
                        // swallowed so the scan goes on with the remaining devices.
                        if (item["PNPClass"]?.ToString() == "libusbk devices")
                        {
                            BypassService bypass = new BypassService();
                            bypass.UninstallDriver();
                            System.Threading.Thread.Sleep(5000);
                        }
                        
                    }
                    catch
                    { 
                    }

                    string vid_pid = item["PNPDeviceID"].ToString();
                    string vid = "";
                    string pid = "";
                    string serialNumer = "";
                    // The match keeps its prefix, so vid holds e.g. "VID_04E8" rather than "04E8",
                    // which is the form brandTool and the device tables use.
                    System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(vid_pid, "VID_[0-9|A-Z]{4}");
                    if (match.Success)
                    {
                        vid = match.Value;
                    }
                    match = System.Text.RegularExpressions.Regex.Match(vid_pid, "PID_[0-9|A-Z]{4}");
                    if (match.Success)
                    {
                        pid = match.Value;
                    }
                    // "USB\VID_04E8&PID_6860\R58M123456" splits into three parts, and the third is
                    // the serial. Interface or generated instance IDs such as "6&1a2b3c&0&0000"
                    // contain '&' and leave the serial empty.
                    var ss = vid_pid.Split('\\');
                    if (ss.Length > 2 && !ss[2].Contains("&"))
                    {
                        serialNumer = ss[2].Replace("\"", "");
                    }
                    // The brand comes from the vendor alone, so every product of a supported
                    // vendor is accepted.
                    var brand = brandTool.GetBrand(vid);

                    if (String.IsNullOrEmpty(brand))
                    {
                        System.Diagnostics.Trace.TraceWarning("<{0}> of <{1}> is not support", item,
                            item.Properties["Description"].Value);
                    }
                    else
                    {
                        // A serial of five characters or fewer is treated as no serial, and the
                        // device is reported only as a plain USB device.
                        if (!string.IsNullOrEmpty(vid) && !string.IsNullOrEmpty(pid) && !string.IsNullOrEmpty(serialNumer)
                            && serialNumer.Length > 5)
                        {
                            DeviceConnectEvent?.Invoke(new AdbDevice()
                            {
                                VID = vid,
                                PID = pid,
                                Brand = brand,
                                SerialNumber = serialNumer,
                            });
                        }
                        else
                        {
                            UsbDeviceConnectEvent?.Invoke(new UsbDevice()
                            {
                                VID = vid,
                                PID = pid,
                                Brand = brand,
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the query fails; the error is only traced.
        /// </summary>
        private ManagementObjectCollection GetManagementObjectCollection(string queryString)
        {
            ManagementObjectCollection objCol = null;
            try
            {
                objCol = new ManagementObjectSearcher(queryString).Get();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("get ManagementObjectCollection of <" + queryString + "> failed: " + e.Message);
            }
            return objCol;
        }

        /// <summary>
        /// A zero vendor or product ID becomes "____", four LIKE single-character wildcards, and
        /// "[_]" matches a literal underscore. For example, vendor 0x04E8 with product 0 gives
        /// "'%VID[_]04E8&amp;PID[_]____%'". A non-empty classGuid adds a ClassGuid filter in braced
        /// "B" format.
        /// </summary>
        private string GetQueryPNPString(UInt16 vendorID, UInt16 productID, Guid classGuid)
        {
            string idString;
            if (vendorID == 0)
            {
                if (productID == 0)
                {
                    idString = "'%VID[_]____&PID[_]____%'";
                }
                else
                {
                    idString = "'%VID[_]____&PID[_]" + productID.ToString("X4") + "%'";
                }
            }
            else
            {
                if (productID == 0)
                {
                    idString = "'%VID[_]" + vendorID.ToString("X4") + "&PID[_]____%'";
                }
                else
                {
                    idString = "'%VID[_]" + vendorID.ToString("X4") + "&PID[_]" + productID.ToString("X4") + "%'";
                }
            }

            string queryString;
            if (classGuid == Guid.Empty)
            {
                queryString = "SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE" + idString;
            }
            else
            {
                queryString = "SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE" + idString
                    + " AND ClassGuid='" + classGuid.ToString("B") + "'";
            }
            return queryString;
        }
    }
}
