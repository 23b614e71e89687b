/*
 * Handles WMI deletion events for USB controller–device links, parsing the "Dependent" path the
 * same way DeviceInsert does. A usable serial reports an ADB disconnect, a tracked vendor reports
 * a USB disconnect, and the VID_04E8/PID_685D pair clears FlashMode. Unlike DeviceInsert, product
 * and serial are parsed even when no vendor ID is found. Any exception is traced and the event is
 * dropped.
 */
using Core.AndroidConnect.New.Brand;
using Project.AndroidData.Connect;
using System;
using System.Linq;
using System.Management;

namespace Core.AndroidConnect.New.UsbWatcher
{
    public class DeviceRemove
    {
        BrandTool brandTool;

        public DeviceRemove()
        {
            brandTool = new BrandTool();
        }

        public void Watcher(EventArrivedEventArgs obj)
        {
            try
            {

                ManagementBaseObject targetInstance = (obj.NewEvent)["TargetInstance"] as ManagementBaseObject;
                if (targetInstance != null)
                {

                    foreach (var prop in targetInstance.Properties)
                    {
                        if (prop.Name.Equals("Dependent"))
                        {

                            string vid = "";

                            var match = System.Text.RegularExpressions.Regex.Match(prop.Value.ToString(), "VID_[0-9|A-Z]{4}");
                            if (match.Success)
                            {
                                vid = match.Value;
                            }

                            string pid = "";
                            match = System.Text.RegularExpressions.Regex.Match(prop.Value.ToString(), "PID_[0-9|A-Z]{4}");
                            if (match.Success)
                            {
                                pid = match.Value;
                            }

                            string serialNumber = "";
                            var ss = prop.Value.ToString().Split('\\');
                            // As in DeviceInsert, index 8 of the split Dependent path holds the
                            // quoted serial; IDs containing '&' are not treated as serials.
                            if (ss.Length > 8 && !ss[8].Contains("&"))
                            {
                                serialNumber = ss[8].Replace("\"", "");
                            }
                            // OnDeviceDisconnected removes the serial in either letter case,
                            // closes its WebSocket and raises the public event.
                            if (!string.IsNullOrEmpty(vid) && !string.IsNullOrEmpty(pid) && !string.IsNullOrEmpty(serialNumber) && serialNumber.Length > 5)
                            {
                                DeviceConnection.OnDeviceDisconnected(new AdbDevice()
                                {
                                    VID = vid,
                                    PID = pid,
                                    Brand = brandTool.GetBrand(vid),
                                    SerialNumber = serialNumber,
                                });
                            }

                            // The table is keyed by vendor, so removing any device of a tracked
                            // vendor drops that vendor's entry. An empty vid finds no key.
                            if (DeviceConnection._usbDevice.ContainsKey(vid))
                            {
                                DeviceConnection.OnUsbDeviceDisconnected(new UsbDevice()
                                {
                                    VID = vid,
                                    PID = pid,
                                    Brand = brandTool.GetBrand(vid),

                                });
                            }

                            if (vid == "VID_04E8" && pid == "PID_685D")
                            {
                                DeviceConnection.Instance.FlashMode = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.Message);
            }
        }
    }
}
