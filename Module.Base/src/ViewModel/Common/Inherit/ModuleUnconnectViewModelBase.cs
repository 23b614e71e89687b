using System;
using Module.Base.Model;
using Module.Base.ViewModel.Module;
using Prism.Regions;
using Service.iOSSupport;
using Service.iOSSupport.Model;
using Utilities.ThreadInvoke;

namespace Module.Base.ViewModel.Common.Inherit
{
    /// <summary>
    /// A module's page waiting for an iOS device: it shows the tip, starts the device manager and hands each device
    /// that connects, or waits for its passcode, to the page.
    /// </summary>
    public abstract class ModuleUnconnectViewModelBase<T> : NavigationBase<T> where T : ModuleParameter
    {
        private string _tip;

        protected abstract string TipKey { get; }

        public string Tip { get => _tip; set => SetProperty(ref _tip, value); }

        protected virtual void OnDeviceConnected(DeviceData device, bool isAdded) { }

        /// <summary>Recovery and DFU mode are not reported by the device manager in this repository.</summary>
        protected virtual void OnDeviceDFUModeEnter(DeviceData device) { }

        protected virtual void OnDeviceRecoveryModeEnter(DeviceData device) { }

        protected virtual bool OnNeedInitDevice(DeviceData device) => false;

        protected virtual bool OnNeedInputPasscode(DeviceData device) => false;

        protected virtual bool OnNeedTrust(DeviceData device) => false;

        // The device manager reports from its own thread; the pages act on the main one.
        private void Connected(DeviceData device, bool isAdded) => FunctionInvoke.InvokeByMainThread(() => OnDeviceConnected(device, isAdded));

        private void Passcode(DeviceData device) => FunctionInvoke.InvokeByMainThread(() => OnNeedInputPasscode(device));

        protected override void OnEnterView(NavigationContext navigationContext)
        {
            base.OnEnterView(navigationContext);
            Tip = GetResourceStringValue(TipKey);
            var manager = DeviceManager.Instance();
            manager.DeviceConnected += Connected;
            manager.NeedInputPasscode += Passcode;
            manager.Start();
        }

        protected override void OnQuitView(NavigationContext navigationContext)
        {
            base.OnQuitView(navigationContext);
            DeviceManager.Instance().DeviceConnected -= Connected;
            DeviceManager.Instance().NeedInputPasscode -= Passcode;
        }

        // The trust, initialisation and passcode dialogs for an iOS device stand in no part of this repository.
        protected bool OpenInitDeviceWindow(IntPtr deviceHandle) => NoDialog("initialise device");

        protected bool OpenInputPasscodeWindow(IntPtr deviceHandle, bool isBackup = false) => NoDialog("input passcode");

        protected bool OpenTrustWindow(IntPtr deviceHandle) => NoDialog("trust this computer");

        private bool NoDialog(string name)
        {
            WriteWarning("no dialog to " + name + " on the device");
            return false;
        }
    }
}
