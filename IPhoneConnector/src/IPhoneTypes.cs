using System;
using System.Collections.Generic;

namespace IPhoneConnector
{
    /// <summary>Which file system service a connection opens: afc, or afc2 on a jailbroken device.</summary>
    public enum FileSystemAccess { Standard, RootIfAvailable }

    /// <summary>Shared state of a wait: the waiting loop runs while Flag is 0.</summary>
    public class AsyncWaitData
    {
        public int Flag;
    }

    /// <summary>Items of the device's media file system.</summary>
    public static class IPhoneFile
    {
        /// <summary>The item's information (st_ifmt, st_size, ...), or null when it does not exist.</summary>
        public static Dictionary<string, object> GetFileInfo(IPhone phone, string path)
        {
            IntPtr info = IntPtr.Zero;
            if (phone.AFCHandle == IntPtr.Zero || AppleMobileDeviceAPI.AFCFileInfoOpen(phone.AFCHandle, path, ref info) != 0)
                return null;
            return ReadPlist(info);
        }

        /// <summary>A property list the MobileDevice library handed back, read as a dictionary (null when it is none).</summary>
        internal static Dictionary<string, object> ReadPlist(IntPtr plist)
        {
            IntPtr xml = AppleMobileDeviceAPI.CFPropertyListCreateXMLData(IntPtr.Zero, plist);
            byte[] data = new byte[AppleMobileDeviceAPI.CFDataGetLength(xml)];
            System.Runtime.InteropServices.Marshal.Copy(AppleMobileDeviceAPI.CFDataGetBytePtr(xml), data, 0, data.Length);
            return Utilities.Plist.PListReadWrite.readPlist(data) as Dictionary<string, object>;
        }
    }
}
