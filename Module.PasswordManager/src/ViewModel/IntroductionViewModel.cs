using System.Collections.Generic;
using Module.Base.ViewModel.Common.Inherit;
using Module.PasswordManager.Model;
using Project.Structure.SEnum;
using Service.iOSSupport;
using NavigationName = Project.Enums.Control.NavigationName;

namespace Module.PasswordManager.ViewModel
{
    /// <summary>
    /// The password manager's introduction: the next click goes to the connected step when a supported device is
    /// attached, else to the page waiting for one.
    /// </summary>
    public class IntroductionViewModel : ModuleDescriptionViewModelBase<ParameterPasswordManager>
    {
        protected override string TitleKey => "MainButton_PasswordManager_Title";

        protected override string NodeKey => "Connect_ManageDevicePassword_Tip";

        protected override string ButtonTextKey => "Connect_ManageDevicePassword_Next";

        protected override List<DescriptionNodeModel> CreateDescriptionNodes()
        {
            return new List<DescriptionNodeModel>
            {
                new DescriptionNodeModel("Connect_ManageDevicePassword_Tip1"),
                new DescriptionNodeModel("Connect_ManageDevicePassword_Tip2")
            };
        }

        protected override void OnClickNext()
        {
            var device = DeviceManager.Instance().GetCurrentDevice();
            ModuleParameter.device = device;
            if (device == null)
                RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerUnConnected, NavigationAnimationType.NextForward);
            else if (CheckDeviceModeIsSupport(device, false, false))
                RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerConnected, NavigationAnimationType.NextForward);
        }
    }
}
