using System;
using Module.Base.Activity.Utilities;
using Module.Base.Model;
using Module.Base.ViewModel.Module;
using Prism.Regions;
using Project.Enums.Control;
using Project.Events;
using Service.iOSSupport;
using Service.iOSSupport.Model;
using Service.RG.Config;
using Utilities.ThreadInvoke;

namespace Module.Base.ViewModel.Common.Inherit
{
    /// <summary>
    /// A module's page working on a connected iOS device: it hears the device leave, and checks and counts the device
    /// against the licence (the registration the shell keeps: GermanRG.IsRegister).
    /// </summary>
    public abstract class DeviceConnectionBase<T> : NavigationBase<T> where T : ModuleParameter
    {
        protected virtual void OnDeviceDisconnected(DeviceData device) { }

        private void Disconnected(DeviceData device) => FunctionInvoke.InvokeByMainThread(() => OnDeviceDisconnected(device));

        protected override void OnEnterView(NavigationContext navigationContext)
        {
            base.OnEnterView(navigationContext);
            DeviceManager.Instance().DeviceDisconnected += Disconnected;
        }

        protected override void OnQuitView(NavigationContext navigationContext)
        {
            base.OnQuitView(navigationContext);
            DeviceManager.Instance().DeviceDisconnected -= Disconnected;
        }

        /// <summary>Whether the feature may be used on the device; unregistered, it opens the activation window when asked.</summary>
        protected bool RGCheckDeviceIsAvailable(FeatureType feature, string deviceId, bool isOpenWindow)
        {
            if (GermanRG.IsRegister)
                return true;
            if (isOpenWindow)
                OpenDialogWindow(DialogWindowName.ActivateWindow);
            return false;
        }

        /// <summary>Counts the device as used for the feature (published for the shell's commit of used devices).</summary>
        protected void RGSubmitUsedDeivce(FeatureType feature, string deviceId, string deviceName)
        {
            if (string.IsNullOrEmpty(deviceId))
                return;
            var info = new Service.DllResSvrLibrary.CommitInfo { DeviceNumber = deviceId, DeviceName = deviceName, featureCode = feature.ToString() };
            GetEvent<CommitDevicePubSubEvent>().Publish(new Action<Action<Service.DllResSvrLibrary.CommitInfo>>(action => action(info)));
        }
    }
}
