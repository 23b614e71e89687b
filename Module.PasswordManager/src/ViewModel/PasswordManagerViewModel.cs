using System.Collections.ObjectModel;
using Module.Base.ViewModel.Common.Inherit;
using Module.PasswordManager.Model;
using Prism.Commands;
using Project.Structure.SEnum;
using DialogWindowName = Project.Enums.Control.DialogWindowName;
using NavigationName = Project.Enums.Control.NavigationName;

namespace Module.PasswordManager.ViewModel
{
    /// <summary>
    /// The passwords found on the device, with their export. No part of this repository fills the list (see
    /// FindingPasswordViewModel).
    /// </summary>
    public class PasswordManagerViewModel : DeviceConnectionBase<ParameterPasswordManager>
    {
        public ObservableCollection<object> Passwords { get; } = new ObservableCollection<object>();

        public DelegateCommand ExportCommand { get; }

        public PasswordManagerViewModel()
        {
            ExportCommand = new DelegateCommand(() => OpenDialogWindow(DialogWindowName.ExportPasswordTool));
        }

        protected override void OnGoBack()
        {
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerIntroduction, NavigationAnimationType.NextForward);
        }
    }
}
