/*
 * Handles WMI creation events for USB controller–device links. For each "Dependent" property with
 * a vendor ID it parses product and serial, asks ConnectService to connect over ADB when the
 * serial is usable, and records the vendor in DeviceConnection._usbDevice. The first device of a
 * vendor also raises the USB connecting event. For the VID_04E8/PID_685D pair it sets FlashMode
 * and installs the Samsung driver if it is missing. Any exception is traced and the event is
 * dropped.
 */
using Core.AndroidConnect.New.Brand;
using Core.Samsung.Service;
using Project.AndroidData.Connect;
using System;
using System.Linq;
using System.Management;

namespace Core.AndroidConnect.New.UsbWatcher
{
    public class DeviceInsert
    {
        BrandTool brandTool;
        /// <summary>
        /// Cleared before the first install attempt, so one instance tries the Samsung driver
        /// install at most once.
        /// </summary>
        bool installSamsungDriver = true;

        public DeviceInsert()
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
                        // Dependent holds an object path such as
                        // \\HOST\root\cimv2:Win32_PnPEntity.DeviceID="USB\\VID_04E8&PID_6860\\R58M123456".
                        // The doubled backslashes put the serial at index 8 of the split, with a
                        // trailing quote that is stripped below.
                        if (prop.Name.Equals("Dependent"))
                        {
                            string vid = "";

                            var match = System.Text.RegularExpressions.Regex.Match(prop.Value.ToString(), "VID_[0-9|A-Z]{4}");
                            // Without a vendor ID the whole property is ignored, so product and
                            // serial are parsed only after a match.
                            if (match.Success)
                            {
                                vid = match.Value;
                                string pid = "";
                                match = System.Text.RegularExpressions.Regex.Match(prop.Value.ToString(), "PID_[0-9|A-Z]{4}");
                                if (match.Success)
                                {
                                    pid = match.Value;
                                }

                                string serialNumber = "";
                                var ss = prop.Value.ToString().Split('\\');
                                if (ss.Length > 8 && !ss[8].Contains("&"))
                                {
                                    serialNumber = ss[8].Replace("\"", "");
                                }

                                if (!string.IsNullOrEmpty(vid) && !string.IsNullOrEmpty(pid) && !string.IsNullOrEmpty(serialNumber) &&
                                   serialNumber.Length > 5)
                                {
                                    System.Threading.Thread.Sleep(100);
                                    // Runs synchronously on the WMI event thread, so a slow
                                    // connection delays handling of the next USB events.
                                    DeviceConnection.Instance.connectService.ConnectAdbDevice(vid, pid, ref serialNumber);
                                }
                                // Recorded even when an ADB connection was attempted. A second
                                // device of a vendor already in the table raises no USB connecting
                                // event.
                                if (!DeviceConnection._usbDevice.ContainsKey(vid))
                                {
                                    DeviceConnection._usbDevice.Add(vid, new UsbDevice()
                                    {
                                        VID = vid,
                                        PID = pid,
                                        Brand = brandTool.GetBrand(vid),
                                    });
                                    DeviceConnection.OnUSBDeviceConnecting(DeviceConnection._usbDevice[vid]);
                                }

                                if (vid == "VID_04E8" && pid == "PID_685D")
                                {
                                    DeviceConnection.Instance.FlashMode = true;

                                    SamsungDriverService driverService = new SamsungDriverService();
                                    // The install runs only when the driver check fails and no
                                    // install was tried yet on this instance.
                                    if (!driverService.CheckInstallDriver() && installSamsungDriver)
                                    {
                                        installSamsungDriver = false;
                                        driverService.InstallDriver();
                                    }

                                }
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
