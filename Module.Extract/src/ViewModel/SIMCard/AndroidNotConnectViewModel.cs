/*
 * Shows the SIM flow's waiting page for an Android device by reusing the base not-connected view
 * with the SIM card visuals turned on. When a device connects, its serial is stored in the shared
 * SIM parameter before moving to the connected view, where it becomes the device that page watches
 * for disconnects. Going back returns to the SIM main view.
 */
using Core.AndroidSupport.AdbTool;
using Module.Base.ViewModel.CommonControl.Guide;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Project.Events.FunctionButton;
using Service.Android.Connection;
using Module.Extract.Model;

namespace Module.Extract.ViewModel.SIMCard
{
    public class AndroidNotConnectViewModel : DeviceNotConnectedViewModel
    {

        public AndroidNotConnectViewModel() : base()
        {
            ShowSIMCard = true;
        }

        public override void OnDeviceConnected(AdbDevice device)
        {
            (ModuleParameter as ExtractModuleParameter).sIMParameter.DeviceNumber = device.SerialNumber;
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_SIM_Connect_Android);
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_SIM_Main_View);
        }
    }
}
