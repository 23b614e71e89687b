/*
 * Wraps two WMI event watchers that report the creation and deletion of Win32_USBControllerDevice
 * associations, and parses device identity out of the events they deliver. AddUSBEventWatcher
 * starts the watchers with the caller's handlers, and RemoveUSBEventWatcher stops them. The
 * handlers pass the event they receive to getUsbVPid and getUsbDeviceID to read the VID_ and PID_
 * tokens and the device id string.
 */
using System;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;

namespace Core.AndroidSupport
{
    /// <summary>
    /// usb监控基类
    /// </summary>
    public class BaseMonitor
    {
        /// <summary>
        /// 辅助实现USB设备热插拔事件处理
        /// </summary>
        // USB设备插入监视
        private ManagementEventWatcher insertWatcher;

        // USB设备拔出监视
        private ManagementEventWatcher removeWatcher;

        /// <summary>
        /// 添加USB监视器，监视USB设备创建与删除事件
        /// </summary>
        /// <param name="usbInsertHandler"></param>
        /// <param name="usbRemoveHandler"></param>
        /// <param name="withinInterval"></param>
        /// <returns>是否添加成功</returns>
        public bool AddUSBEventWatcher(EventArrivedEventHandler usbInsertHandler, EventArrivedEventHandler usbRemoveHandler, TimeSpan withinInterval)
        {
            try
            {
                // Both watchers share one scope on root\CIMV2 with privileges enabled.
                ManagementScope scope = new ManagementScope("root\\CIMV2");
                scope.Options.EnablePrivileges = true;


                if (usbInsertHandler != null)
                {
                    // The WITHIN interval makes WMI poll for new instances at that period, so an
                    // event can arrive up to one interval late.
                    WqlEventQuery insertQuery = new WqlEventQuery("__InstanceCreationEvent", withinInterval, "TargetInstance isa 'Win32_USBControllerDevice'");
                    insertWatcher = new ManagementEventWatcher(scope, insertQuery);
                    insertWatcher.EventArrived += new EventArrivedEventHandler(usbInsertHandler);
                    insertWatcher.Start();
                }

                if (usbRemoveHandler != null)
                {
                    WqlEventQuery removeQuery = new WqlEventQuery("__InstanceDeletionEvent", withinInterval, "TargetInstance isa 'Win32_USBControllerDevice'");
                    removeWatcher = new ManagementEventWatcher(scope, removeQuery);
                    removeWatcher.EventArrived += new EventArrivedEventHandler(usbRemoveHandler);
                    removeWatcher.Start();
                }

                return true;
            }
            catch (Exception)
            {
                // If either watcher fails to start, any watcher that did start is stopped, so a
                // false result leaves nothing running.
                RemoveUSBEventWatcher();
                return false;
            }
        }

        public void RemoveUSBEventWatcher()
        {
            // The null checks let this run repeatedly, or before any watcher exists.
            if (insertWatcher != null)
            {
                insertWatcher.Stop();
                insertWatcher = null;
            }

            if (removeWatcher != null)
            {
                removeWatcher.Stop();
                removeWatcher = null;
            }
        }


        /// <summary>
        /// 获取Usb vid,pid
        /// </summary>
        /// <param name="e"></param>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        public void getUsbVPid(EventArrivedEventArgs e, ref string vid, ref string pid)
        {
            vid = "";
            pid = "";
            string tmpString = e.NewEvent.ClassPath.ClassName;

            bool isTagetInstance = false;
            // The event must carry a TargetInstance property; otherwise both outputs stay "".
            foreach (PropertyData pd in e.NewEvent.Properties)
            {
                if (pd.Name.ToLower() == "TargetInstance".ToLower())
                {
                    isTagetInstance = true;
                    break;
                }
            }

            if (!isTagetInstance)
                return;



            foreach (PropertyData pd in ((ManagementBaseObject)(e.NewEvent["TargetInstance"])).Properties)
            {
                // DeviceID and Dependent are both accepted. The loop stops only once a PID_ token
                // is found, so a property that has a VID but no PID lets later properties
                // overwrite vid.
                if (pd.Name.ToLower() == "DeviceID".ToLower() || pd.Name.ToLower() == "Dependent".ToLower())
                {
                    string deviceID = pd.Value.ToString();

                    if (string.IsNullOrEmpty(deviceID))
                        break;


                    // Example: a value containing "VID_1A2B&PID_0001" yields vid "VID_1A2B" and
                    // pid "PID_0001". The tokens keep their prefix and their original case.
                    Match match = Regex.Match(deviceID, @"VID_[0-9|A-F]{4}");
                    if (match.Success)
                    {
                        vid = match.Value;
                    }


                    Match match1 = Regex.Match(deviceID, @"PID_[0-9|A-F]{4}");
                    if (match1.Success)
                    {
                        pid = match1.Value;
                        break;
                    }
                }
            }
        }

        public string getUsbDeviceID(EventArrivedEventArgs e)
        {
            string tmpString = e.NewEvent.ClassPath.ClassName;

            string deviceID = "";

            bool isTagetInstance = false;
            foreach (PropertyData pd in e.NewEvent.Properties)
            {
                if (pd.Name.ToLower() == "TargetInstance".ToLower())
                {
                    isTagetInstance = true;
                    break;
                }
            }

            if (!isTagetInstance)
                return deviceID;




            foreach (PropertyData pd in ((ManagementBaseObject)(e.NewEvent["TargetInstance"])).Properties)
            {
                if (pd.Name.ToLower() == "Dependent".ToLower())
                {
                    deviceID = pd.Value.ToString();

                    if (pd.Value == null || string.IsNullOrEmpty(pd.Value.ToString()))
                        break;

                    string strValue = pd.Value.ToString();

                    // The device id is the quoted text after the first '=' in the reference.
                    int i = strValue.IndexOf("=");
                    if (i <= 0)
                        break;

                    // Example: a reference ending in DeviceID="USB\\VID_1A2B&PID_0001\\7&ABC"
                    // gives "=\"USB\\...\"" here. Removing the quotes and every '=' leaves
                    // USB\\VID_1A2B&PID_0001\\7&ABC with the reference's escaping kept, and an id
                    // that itself contains '=' loses those characters too.
                    deviceID = strValue.Substring(i, strValue.Length - i);


                    if (string.IsNullOrEmpty(deviceID))
                        break;


                    deviceID = deviceID.Replace("\"", "").Replace("=", "");

                    break;
                }
            }

            // Returns "" when there is no TargetInstance or no Dependent property.
            return deviceID;
        }
    }
}
