using System;
using System.Management;

namespace Core.AndroidSupport.Model
{
    /// <summary>
    /// One USB plug-and-play entry; all strings may be null when unset, and ClassGuid defaults to
    /// Guid.Empty.
    /// </summary>
    public class UsbPnPEntityInfo
    {
        /// <summary>
        /// Device Pnpid
        /// </summary>
        public string PNPDeviceID { get; set; }
        /// <summary>
        /// Device Caption
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// Device Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Device Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Device Driver Name
        /// </summary>
        public string Service { get; set; }
        /// <summary>
        /// Device Status
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// The device Vid and Pid
        /// </summary>
        public string VPid { get; set; }
        /// <summary>
        /// The device Serial Number
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// The device Class Guid
        /// </summary>
        public Guid ClassGuid { get; set; }

    }
}
