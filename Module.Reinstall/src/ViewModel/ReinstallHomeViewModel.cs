/*
 * Entry page of the reinstall flow. The next button logs a click and then picks a route from the
 * connection state. A device from AndroidConnect's GetSamsungDevice, or one found over USB by the
 * MTP service, is stored in the shared parameter and leads to ROM management. A non-matching
 * device raises an error dialog, and otherwise the not-connected page is shown. Arriving here
 * turns IsHandleAdbConnect on, hides the back button and enables home.
 */
using System.Collections.Generic;

using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Module;
using Module.Reinstall.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Service.Android.Connection;

namespace Module.Reinstall.ViewModel
{
    public class ReinstallHomeViewModel : ModuleBase
    {
        public ReinstallHomeViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);
        }

        private void OnCommandNext()
        {
            OnNext();
        }

        private void OnNext()
        {
            ModuleParameter.SubmitAction(EventAction.UpgradeOs, TrackingLableType.Type1, "Click");

            // The checks run in order, so a device reported through IsHasSamsungDevice wins over
            // one seen only by IsHasUsbSamsungDevice. In that branch deviceInfo is cleared so that
            // a DeviceInfo stored by an earlier USB pass does not stay beside the new adbDevice.
            if (AndroidConnect.Instance.IsHasSamsungDevice)
            {
                (ModuleParameter as ReinstallModuleParameter).deviceInfo = null;
                (ModuleParameter as ReinstallModuleParameter).adbDevice = AndroidConnect.Instance.GetSamsungDevice;
                (ModuleParameter as ReinstallModuleParameter).SerialNumber = (ModuleParameter as ReinstallModuleParameter).adbDevice.SerialNumber;
                (ModuleParameter as ReinstallModuleParameter).DeviceName = (ModuleParameter as ReinstallModuleParameter).adbDevice.DeviceInfo.deviceName;
                RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW, NavigationName.ReinstallRomManagerView);
            }
            else if (AndroidConnect.Instance.IsHasUsbSamsungDevice)
            {
                Core.Samsung.Service.SamsungMTPService mtpDevice = new Core.Samsung.Service.SamsungMTPService();
                // Starting from an empty list, GetDeviceInfos is called up to six times and the
                // loop stops on the first non-empty result. After six empty answers the
                // not-connected page is shown.
                List<Core.Samsung.Model.DeviceInfo> deviceInfos = new List<Core.Samsung.Model.DeviceInfo>();

                // Try up to 6 times to get the device infos.
                for (var time = 6; deviceInfos.Count == 0 && time > 0; time--)
                {
                    deviceInfos = mtpDevice.GetDeviceInfos();
                }

                // When several devices are listed, only the first one's serial number, name and
                // info are kept.
                if (deviceInfos.Count >= 1)
                {
                    (ModuleParameter as ReinstallModuleParameter).SerialNumber = deviceInfos[0].SN;
                    (ModuleParameter as ReinstallModuleParameter).DeviceName = deviceInfos[0].DeviceName;
                    (ModuleParameter as ReinstallModuleParameter).deviceInfo = deviceInfos[0];
                    RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW, NavigationName.ReinstallRomManagerView);
                }
                else
                {
                    RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW, NavigationName.ReinstallAndroidNotConnectView);
                }
            }
            else if (AndroidConnect.Instance.IsHasNotSamsungDevice)
            {
                OpenConfirmationWindow(GetResourceValue("Bypass_Error_Message_Device"), Project.Enums.Control.ConfirmWindow.ConfirmWindowButtonType.Yes);
            }
            else
            {
                RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW, NavigationName.ReinstallAndroidNotConnectView);
            }
        }
        #region Navigation event

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            Utilities.Config.ConfigTool.Instance.IsHandleAdbConnect = true;

            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.SubmitAction(EventAction.UpgradeOsPage);

        }
        #endregion

        public DelegateCommand CommandNext { get; }

        private bool isLoading;

        public bool IsLoading
        {
            get { return isLoading; }
            set { SetProperty(ref isLoading, value); }
        }
    }
}
