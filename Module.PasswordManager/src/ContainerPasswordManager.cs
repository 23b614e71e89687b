/*
 * Registers the password-manager screens with the Prism container under enum names: seven view and
 * view-model pairs for region navigation and three dialogs. The view models reach each other only
 * through these names, such as the connected step moving to PasswordManagerFinding, so a name
 * changed here must match every RequestNavigate or dialog call that uses it.
 */
using Module.Base;
using Module.PasswordManager.View;
using Module.PasswordManager.View.Window;
using Module.PasswordManager.ViewModel;
using Module.PasswordManager.ViewModel.Window;
using Prism.Ioc;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using DialogWindowName = Project.Enums.Control.DialogWindowName;
using System.Windows;

namespace Module.PasswordManager
{
    public class ContainerPasswordManager : ContainerBase
    {
        /// <summary>
        /// Left empty: the module needs no work after the container is built, so all setup happens
        /// in OnRegisterTypes.
        /// </summary>
        public override void OnInitialized(IContainerProvider containerProvider)
        {

        }

        public override void OnRegisterTypes()
        {
            // Each navigation name passed here is the key a view model gives to RequestNavigate to
            // show that view in the PasswordManager region.
            RegisterForNavigation<MainView, MainViewModel>(NavigationName.PasswordManagerMain);
            RegisterForNavigation<IntroductionView, IntroductionViewModel>(NavigationName.PasswordManagerIntroduction);
            RegisterForNavigation<DisConnectView, DisConnectViewModel>(NavigationName.PasswordManagerUnConnected);
            RegisterForNavigation<ConnectedView, ConnectedViewModel>(NavigationName.PasswordManagerConnected);
            RegisterForNavigation<FindingPasswordView, FindingPasswordViewModel>(NavigationName.PasswordManagerFinding);
            RegisterForNavigation<PasswordManagerView, PasswordManagerViewModel>(NavigationName.PasswordManager);
            RegisterForNavigation<FailedView, FailedViewModel>(NavigationName.PasswordManagerFailed);
            // Dialogs are registered separately from navigation views because they are opened as
            // windows by name, not shown in a region.
            RegisterDialog<ExportControlView, ExportControlViewModel>(DialogWindowName.ExportPasswordTool);
            // The backup password dialogs the connected step opens.
            RegisterDialog<SetPasswordView, SetPasswordViewModel>(DialogWindowName.SetPassword);
            RegisterDialog<InputPasswordView, InputPasswordViewModel>(DialogWindowName.InputPassword);
        }
    }
}
