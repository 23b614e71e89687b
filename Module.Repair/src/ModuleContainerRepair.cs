/*
 * Registers the repair module with the container. Nine pages are mapped to navigation names for
 * region navigation, and the brand picker is registered as a dialog. One SamsungService instance
 * and one FlashService instance are registered, so every view model that asks for ISamsungService
 * or IFlashRomService gets that same object. The download page's event handlers are therefore
 * attached to a shared service.
 */
using Module.Base;
using Module.Base.Model.Parameter;
using Module.Repair.View;
using Module.Repair.View.Guide;
using Module.Repair.ViewModel;
using Module.Repair.ViewModel.Guide;
using Prism.Ioc;
using Core.Samsung.Interface;
using Core.Samsung.Service;
using Project.Enums.Control;

namespace Module.Repair
{
    public class ModuleContainerRepair : ContainerBase
    {
        /// <summary>
        /// Nothing is needed after initialization, because all setup happens in OnRegisterTypes.
        /// </summary>
        public override void OnInitialized(IContainerProvider containerProvider)
        {
           
        }

        public override void OnRegisterTypes()
        {
            RegisterForNavigation<MainView, MainViewModel>(NavigationName.Repair_Main_Entry);
            RegisterForNavigation<RepairHomeView, RepairHomeViewModel>(NavigationName.Repair_Home);
            RegisterForNavigation<RecoveryGuideView, RecoveryGuideViewModel>(NavigationName.Repair_RecoveryGuide);
            RegisterForNavigation<RepairSystemBrandView, RepairSystemBrandViewModel>(NavigationName.Repair_SystemBrand);
            RegisterForNavigation<AndroidConnectedView, AndroidConnectedViewModel>(NavigationName.Repair_AndroidConnected);
            RegisterForNavigation<DownloadAndroidRomView,DownloadAndroidRomViewModel>(NavigationName.Repair_Download_Android_Rom);
            RegisterForNavigation<DownloadAndroidRomCompleteView,DownloadAndroidRomCompleteViewModel>(NavigationName.Repair_Download_Android_Rom_Complete);
            RegisterForNavigation<FlashRomView,FlashRomViewmodel>(NavigationName.Repair_Flash_Rom);
            RegisterForNavigation<FlashRomCompleteView,FlashRomCompleteViewModel>(NavigationName.Repair_Flash_Rom_Complete);
            RegisterDialog<SelectBrandView, SelectBrandViewModel>(DialogWindowName.SelectBrandWindow);

            // This instance is created once here, so state on it, such as event subscriptions,
            // outlives any single page.
            RegisterInstance<ISamsungService>(new SamsungService());
            RegisterInstance<IFlashRomService>(new FlashService());

        }
    }
}
