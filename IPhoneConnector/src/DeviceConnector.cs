using System;
using System.Collections.Generic;
using System.Linq;

namespace IPhoneConnector
{
    /// <summary>
    /// Listens for iPhones arriving and leaving through the MobileDevice notifications: an arriving device becomes an
    /// IPhone (not yet connected: the caller runs InitDeviceConnect), a leaving one is closed (IPhone.OnDisconnect).
    /// </summary>
    public class DeviceConnector
    {
        private readonly List<IPhone> _devices = new List<IPhone>();
        private DeviceNotificationCallback _callback;
        private IntPtr _notification;
        private bool _supportWifi;

        public event Action<IPhone> DeviceAdded;
        public event Action<IPhone> DeviceRemoved;

        /// <summary>Subscribes to the notifications; the callback is kept in a field while native code may call it.</summary>
        public int Start(bool supportWifi)
        {
            _supportWifi = supportWifi;
            _callback = OnNotification;
            return AppleMobileDeviceAPI.AMDeviceNotificationSubscribe(_callback, 0, 0, 0, ref _notification);
        }

        private void OnNotification(ref AMDeviceNotificationCallbackInfo info)
        {
            IntPtr handle = info.dev;
            if (info.msg == 1)
            {
                var phone = new IPhone(handle, FileSystemAccess.Standard, _supportWifi);
                lock (_devices) _devices.Add(phone);
                DeviceAdded?.Invoke(phone);
            }
            else if (info.msg == 2)
            {
                IPhone phone;
                lock (_devices)
                {
                    phone = _devices.FirstOrDefault(d => d.DeviceHandle == handle);
                    _devices.Remove(phone);
                }
                if (phone == null)
                    return;
                phone.OnDisconnect();
                DeviceRemoved?.Invoke(phone);
            }
        }
    }
}
