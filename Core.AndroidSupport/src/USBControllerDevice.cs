using System.Management;

namespace Core.AndroidSupport
{
	/// <summary>
	/// USB Info
	/// </summary>
	public struct USBControllerDevice
	{
		public string Description; // USB 大容量存储设备
		public string Service; //usbstor
		public string Name; //USB 大容量存储设备
		/// <summary>
		/// Vendor and product id pair as in PNPDeviceID, for example VID_04E8&amp;PID_6863.
		/// </summary>
		public string VPId; //PNPDeviceID VID_04E8&PID_6863
		public string DeviceId; //USBSTOR\DISK&VEN_SAMSUNG&PROD_ANDROID&REV_2.32\58697B427D105F4E&0
	}
}
