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
        private bool _isFinding;

        public bool IsFinding { get => _isFinding; set => SetProperty(ref _isFinding, value); }

        protected override void OnEnterView(NavigationContext navigationContext)
        {
            base.OnEnterView(navigationContext);
            IsFinding = true;
            ModuleParameter.IsProcessSuccess = false;
            IsFinding = false;
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerFailed, NavigationAnimationType.NextForward);
        }

        protected override void OnDeviceDisconnected(Service.iOSSupport.Model.DeviceData device)
        {
            if (device.DeviceHandle == ModuleParameter.device?.DeviceHandle)
                RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerUnConnected, NavigationAnimationType.BackOut);
        }
    }
}
