using Core.Tracing;
using Core.Tracing.Enum;
using Service.iOSSupport;

namespace Module.Base.Utilities
{
    /// <summary>The iOS modules' usage tracking, handed on to TracingUserAction.</summary>
    public static class UserTracking
    {
        public static void Submit(EventCategory category, EventAction action, string label)
        {
            TracingUserAction.Instance.SubmitAction(category, action, label);
        }

        /// <summary>The current iOS device as a label: product type and iOS version.</summary>
        public static string GetDeviceInfo()
        {
            var device = DeviceManager.Instance().GetCurrentDevice();
            return device == null ? "" : device.GetProductType() + ";" + device.DeviceVersion;
        }

        /// <summary>Where the device was connected: on the page waiting for it, or before the module started.</summary>
        public static string GetConnectedLable(bool onUnconnectPage)
        {
            return onUnconnectPage ? "connected:waiting page" : "connected:already";
        }
    }
}
