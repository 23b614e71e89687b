using Module.Base.ViewModel.Common.Inherit;
using Module.PasswordManager.Model;
using Prism.Regions;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;

namespace Module.PasswordManager.ViewModel
{
    /// <summary>
    /// The search for the passwords in the device's backup. Reading the passwords out of an (encrypted) backup stands
    /// in no part of this repository, so the search ends unsuccessful and the failure page shows.
    /// </summary>
    public class FindingPasswordViewModel : DeviceConnectionBase<ParameterPasswordManager>
    {
        protected override void OnEnterView(NavigationContext navigationContext)
        {
            base.OnEnterView(navigationContext);
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerFailed, NavigationAnimationType.NextForward);
        }

        protected override void OnDeviceDisconnected(Service.iOSSupport.Model.DeviceData device)
        {
            if (device.DeviceHandle == ModuleParameter.device?.DeviceHandle)
                RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerUnConnected, NavigationAnimationType.BackOut);
        }
    }
}
