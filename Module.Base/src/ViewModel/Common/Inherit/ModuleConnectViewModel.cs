using System;
using Module.Base.Model;
using Prism.Regions;
using Service.iOSSupport;
using Service.iOSSupport.Model;
using Utilities.ThreadInvoke;

namespace Module.Base.ViewModel.Common.Inherit
{
    /// <summary>
    /// A module's page for a connected device: the device's name with the description and the button that goes on;
    /// a disconnect while it shows is handed to OnDeviceDisconnecting with the device's handle.
    /// </summary>
    public abstract class ModuleConnectViewModel<T> : ModuleDescriptionViewModelBase<T> where T : ModuleParameter
    {
        private string _deviceName;

        protected abstract DeviceData Device { get; }

        public string DeviceName { get => _deviceName; set => SetProperty(ref _deviceName, value); }

        protected virtual void OnFontButtonClick() { }

        protected virtual void OnDeviceDisconnecting(IntPtr deviceHandle) { }

        private void OnDisconnected(DeviceData device) => FunctionInvoke.InvokeByMainThread(() => OnDeviceDisconnecting(device.DeviceHandle));

        protected override void OnEnterView(NavigationContext navigationContext)
        {
            base.OnEnterView(navigationContext);
            DeviceName = Device?.DeviceName;
            DeviceManager.Instance().DeviceDisconnected += OnDisconnected;
        }

        protected override void OnQuitView(NavigationContext navigationContext)
        {
            base.OnQuitView(navigationContext);
            DeviceManager.Instance().DeviceDisconnected -= OnDisconnected;
        }
    }
}
