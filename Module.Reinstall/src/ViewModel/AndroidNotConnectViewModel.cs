/*
 * Waiting page shown when no usable phone is found. When a device connects, it either records that
 * device in the shared parameter and moves on to ROM management, or shows an error dialog.
 */
using Module.Base.ViewModel.CommonControl.Guide;
using Module.Reinstall.Model;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Service.Android.Connection;

namespace Module.Reinstall.ViewModel
{
    public class AndroidNotConnectViewModel : DeviceNotConnectedViewModel
    {
        public override void OnDeviceConnected(AdbDevice device)
        {
            // Only the device returned by GetSamsungDevice is used, and its serial number and name
            // are copied so that later pages and the completion report can read them.
            if (AndroidConnect.Instance.IsHasSamsungDevice)
            {
                (ModuleParameter as ReinstallModuleParameter).adbDevice = AndroidConnect.Instance.GetSamsungDevice;
                (ModuleParameter as ReinstallModuleParameter).SerialNumber = (ModuleParameter as ReinstallModuleParameter).adbDevice.SerialNumber;
                (ModuleParameter as ReinstallModuleParameter).DeviceName = (ModuleParameter as ReinstallModuleParameter).adbDevice.DeviceInfo.deviceName;
                RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW, NavigationName.ReinstallRomManagerView);
            }
            else
                OpenConfirmationWindow(GetResourceValue("Bypass_Error_Message_Device"),
                    Project.Enums.Control.ConfirmWindow.ConfirmWindowButtonType.Yes);
        }

        //当用户点击返回按钮时调用
        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            this.OnBack();
        }

    }
}
