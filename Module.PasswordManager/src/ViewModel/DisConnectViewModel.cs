/*
 * Handles the waiting screen while no usable device is connected. The base class drives the trust,
 * device-initialisation and passcode prompts through the three overrides, and each of them opens a
 * window for the device handle and passes its result back. When a device connects, the screen
 * stores it in the shared parameter and submits a connect tracking event. If the device mode
 * passes the support check, it then moves to the connected step.
 */
using Core.Tracing.Enum;
using Module.Base.Utilities;
using Module.Base.ViewModel.Common.Inherit;
using Module.PasswordManager.Model;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using Service.iOSSupport.Model;

namespace Module.PasswordManager.ViewModel
{
    public class DisConnectViewModel : ModuleUnconnectViewModelBase<ParameterPasswordManager>
    {
        protected override string TipKey { get { return "iOS_Password_DeviceDisConnect_Tip1"; } }

        protected override bool OnNeedTrust(DeviceData device)
        {
            // The bool that the window returns is handed straight back to the base class, which
            // decides whether connecting goes on.
            return OpenTrustWindow(device.DeviceHandle);
        }

        protected override bool OnNeedInitDevice(DeviceData device)
        {
            return OpenInitDeviceWindow(device.DeviceHandle);
        }

        protected override bool OnNeedInputPasscode(DeviceData device)
        {
            return OpenInputPasscodeWindow(device.DeviceHandle, true);
        }

        protected override void OnDeviceConnected(DeviceData device, bool isAdded)
        {
            base.OnDeviceConnected(device, isAdded);
            // The device is stored before the support check, so even an unsupported device
            // replaces the one held in ModuleParameter. ConnectedViewModel later reads this same
            // field.
            ModuleParameter.device = device;
            UserTracking.Submit(CurrentModule, EventAction.connect, UserTracking.GetConnectedLable(true));
            if (CheckDeviceModeIsSupport(device, false, false))
            {
                RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerConnected, Project.Structure.SEnum.NavigationAnimationType.NextForward);
            }
        }

        protected override void OnGoBack()
        {
            base.OnGoBack();
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerIntroduction, Project.Structure.SEnum.NavigationAnimationType.NextForward);
        }
    }
}
