/*
 * Registers this module's result-print dialog and its four navigation views, each paired with a
 * view model, under names from shared dialog and navigation enums so other code can open them by
 * name.
 */
using Module.DeviceVerify.View;
using Module.DeviceVerify.View.Windows;
using Module.DeviceVerify.ViewModel;
using Module.DeviceVerify.ViewModel.Windwos;
using Module.Base;
using Prism.Ioc;
using System.Windows;

namespace Module.DeviceVerify
{
    public class ContainerDeviceVerify : ContainerBase
    {
        #region CStr
        public ContainerDeviceVerify() { }

        #endregion CStr

        #region public override void OnInitialized(IContainerProvider containerProvider)
        /// <summary>
        /// Does nothing when the module is initialized; all of this class's setup is in
        /// OnRegisterTypes.
        /// </summary>
        public override void OnInitialized(IContainerProvider containerProvider) { }

        #endregion

        #region public override void OnRegisterTypes()
        public override void OnRegisterTypes()
        {
            // The dialog name is the key a caller passes to open this print dialog.
            RegisterDialog<VerfyResultPrintView, VerfyResultPrintViewModel>(Project.Enums.Control.DialogWindowName.VerfyResultPrintWindow);
            // Each navigation entry is keyed by its NavigationName value, so removing or renaming
            // one leaves requests using that key without a view.
            RegisterForNavigation<MainView, MainViewModel>(Project.Enums.Control.NavigationName.DeviceVerifyMainView);
            RegisterForNavigation<ModuleIntroduceView, ModuleIntroduceViewModel>(Project.Enums.Control.NavigationName.DeviceVerifyModuleIntroduceView);
            RegisterForNavigation<UnconnectView, UnconnectViewModel>(Project.Enums.Control.NavigationName.DeviceVerifyUnconnectView);
            RegisterForNavigation<DeviceVerifyView, DeviceVerifyViewModel>(Project.Enums.Control.NavigationName.DeviceVerifyView);
        }
        #endregion
    }
}
