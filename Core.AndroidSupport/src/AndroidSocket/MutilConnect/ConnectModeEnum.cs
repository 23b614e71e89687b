/*
 * Names the transport of a device connection: USB cable or Wi-Fi.
 */
namespace Core.AndroidSupport.AndroidSocket.MutilConnect
{
    public enum ConnectModeEnum
    {
        Usb = 0,//usb
        Wifi = 1//wifi
    }
}
