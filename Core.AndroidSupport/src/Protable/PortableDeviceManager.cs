/*
 * Tracks Windows portable devices through one static PortableDeviceCollection that each method
 * clears, refreshes or scans in place. CheckMTPPortableDevice and InitWindowsPortableDevics both
 * empty and refresh that shared collection before working, so each call replaces what the other
 * loaded. The first probes one matching device for content, and the second connects to each device
 * in turn to read tag data and, for Apple devices, folder contents. Serial lookups go through
 * CheckedIsExistDevice, which scans whatever the collection holds at that moment and leaves the
 * match in the static _portableDevice field.
 */
using System.Collections.Generic;

namespace Core.AndroidSupport.Protable
{
    public static class PortableDeviceManager
    {
        /// <summary>
        /// One collection shared by every method; the public DeviceCollection setter replaces it
        /// for all later refreshes and lookups.
        /// </summary>
        private static PortableDeviceCollection _deviceCollection = new PortableDeviceCollection();
        /// <summary>
        /// Compares trimmed, lower-cased serials, so " AB12 " matches a device reporting "ab12".
        /// Devices with empty serials are skipped. Only the first match is kept and written to
        /// _portableDevice; when nothing matches, that field keeps its earlier value.
        /// </summary>
        private static bool GetProtableDeviceObject(string currSerialNumber)
        {
            bool flag = false;
            if (string.IsNullOrEmpty(currSerialNumber))
            {
                return false;
            }
            if (_deviceCollection != null && _deviceCollection.Count > 0)
            {
                foreach (PortableDevice item in DeviceCollection)
                {
                    if (!string.IsNullOrEmpty(item.SerialNumber) && item.SerialNumber.Trim().ToLower() == currSerialNumber.Trim().ToLower())
                    {
                        flag = true;
                        _portableDevice = item;
                        break;
                    }
                }
            }
            return flag;
        }

        public static PortableDeviceCollection DeviceCollection
        {
            get
            {
                return _deviceCollection;
            }
            set
            {
                _deviceCollection = value;
            }
        }
        /// <summary>
        /// Returns -1 for an empty id. Returns 0 when the first device whose lower-cased DeviceId
        /// contains the lower-cased id connects and reports existing content. Otherwise returns 1,
        /// including when that device fails to connect or no device matches. Only the first
        /// matching device is examined, and a device with no DeviceId is compared as "unknown".
        /// </summary>
        public static int CheckMTPPortableDevice(string vpid)
        {
            if (string.IsNullOrEmpty(vpid))
            {
                return -1;
            }
            vpid = vpid.ToLower();
            if (DeviceCollection.Count > 0)
            {
                DeviceCollection.Clear();
            }
            // Refresh runs after the clear, so the scan below sees only what Refresh has just
            // loaded.
            _deviceCollection.Refresh();
            int blue = 1;
            if (_deviceCollection != null && _deviceCollection.Count > 0)
            {
                for (int i = 0; i < DeviceCollection.Count; i++)
                {
                    PortableDevice portableDevice = DeviceCollection[i];
                    string text = (!string.IsNullOrEmpty(portableDevice.DeviceId)) ? portableDevice.DeviceId.ToLower() : "unknown";
                    if (text.Contains(vpid))
                    {
                        if (!portableDevice.Connect())
                        {
                            break;
                        }
                        if (portableDevice.CheckExistContent())
                        {
                            blue = 0;
                        }
                        // Disconnect is reached only after a successful Connect, so each opened
                        // device is closed before the loop exits.
                        portableDevice.Disconnect();
                        break;
                    }
                }
            }
            return blue;
        }

        /// <summary>
        /// Rebuilds the shared collection, then connects to, reads and disconnects each device in
        /// list order. Devices that fail to connect are skipped.
        /// </summary>
        public static void InitWindowsPortableDevics()
        {
            if (DeviceCollection.Count > 0)
            {
                DeviceCollection.Clear();
            }
            _deviceCollection.Refresh();
            int count = _deviceCollection.Count;
            for (int i = 0; i < DeviceCollection.Count; i++)
            {
                PortableDevice device = DeviceCollection[i];
                GetProDeviceContent(device);
            }
        }

        /// <summary>
        /// Errors from reading tags or contents are swallowed, so one failing step stops neither
        /// the other nor the Disconnect. GetContents runs only for Apple devices, so DeviceFolder
        /// is filled only for them.
        /// </summary>
        private static void GetProDeviceContent(PortableDevice device)
        {
            if (device.Connect())
            {
                try
                {
                    device.ReadWindowPortableDeviceTagInfo();
                }
                catch
                {
                }
                if (device.IsAppleDevice)
                {
                    try
                    {
                        device.DeviceFolder = device.GetContents();
                    }
                    catch
                    {
                    }
                }
                device.Disconnect();
            }
        }

        /// <summary>
        /// Walks depth-first and appends files in the order met, so a subfolder's files come before
        /// those of later siblings. Objects that are neither file nor folder are ignored.
        /// </summary>
        private static void TraversalFolderContents(PortableDeviceFolder folder, List<PortableDeviceFile> deviceFilesList)
        {
            foreach (PortableDeviceObject portableDeviceObject in folder.Files)
            {
                if (portableDeviceObject is PortableDeviceFile)
                {
                    deviceFilesList.Add((PortableDeviceFile)portableDeviceObject);
                }
                else if (portableDeviceObject is PortableDeviceFolder)
                {
                    PortableDeviceFolder folder2 = (PortableDeviceFolder)portableDeviceObject;
                    TraversalFolderContents(folder2, deviceFilesList);
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the object is not a folder; otherwise it returns every file
        /// found at any depth below it.
        /// </summary>
        private static List<PortableDeviceFile> GetDeviceFiles(PortableDeviceObject portableDeviceObject)
        {
            List<PortableDeviceFile> deviceFilesList = new List<PortableDeviceFile>();
            if (portableDeviceObject is PortableDeviceFolder)
            {
                TraversalFolderContents((PortableDeviceFolder)portableDeviceObject, deviceFilesList);
            }
            return deviceFilesList;
        }
        /// <summary>
        /// Set only by a successful serial lookup, so check CheckedIsExistDevice's result before
        /// reading it.
        /// </summary>
        public static PortableDevice _portableDevice = null;


        /// <summary>
        /// Does not refresh the collection. It only finds devices loaded by an earlier
        /// CheckMTPPortableDevice or InitWindowsPortableDevics call, or assigned through
        /// DeviceCollection.
        /// </summary>
        public static bool CheckedIsExistDevice(string currSerialNumber)
        {
            return GetProtableDeviceObject(currSerialNumber);
        }
    }
}
