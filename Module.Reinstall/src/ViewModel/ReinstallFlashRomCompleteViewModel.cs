/*
 * Result page shown after flashing. On arrival it reports the device for the completion page and
 * bumps a stored usage counter. It then fills the title, tip, buttons and animation from two flags
 * left in the shared parameter, IsTransferSuccess and op. The left button returns to the reinstall
 * home page and the right one does nothing. It also re-enables the navigation bar buttons that the
 * flashing page turned off.
 */
using Core.Tracing;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.ViewModel.Complete;
using Module.Reinstall.Model;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;


namespace Module.Reinstall.ViewModel
{
    public class ReinstallFlashRomCompleteViewModel : CompletedBaseViewModel
    {

        #region Navigation event
        public override void OnCommandLeftButton()
        {
            RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW,
                      NavigationName.ReinstallHomeView);
        }

        public override void OnCommandRightButton()
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitUI();
        }
        #endregion

        private void InitUI()
        {
            Commit();
            var rs = CommonServiceLocator.ServiceLocator.Current.GetInstance<Service.DllResSvrLibrary.IRegisterService>();
            // The counter under "upgradeos" stops at 3: a value of 2 becomes 3, and a value of 3
            // or more is left unchanged.
            var (UpgradeOSTimes, _) = rs.ReadUsedTimes();
            if (UpgradeOSTimes < 3)
                rs.UpdateUsedTimes("upgradeos", UpgradeOSTimes + 1);
            bool isSuccess = (ModuleParameter as ReinstallModuleParameter).IsTransferSuccess;
            // op picks install or upgrade wording and isSuccess picks success or failure within
            // it, giving four title and tip pairs.
            if ((ModuleParameter as ReinstallModuleParameter).op == Operation.Reinstall)
            {
                CompleteTitle = GetResourceValue(isSuccess ? "Reinstall_Install_Success_Title" : "Reinstall_Install_Failed_Title");
                CompleteTip = GetResourceValue(isSuccess ? "Reinstall_Install_Success_Description" : "Reinstall_Install_Failed_Description");
            }
            else
            {
                CompleteTitle = GetResourceValue(isSuccess ? "Reinstall_Upgrade_Success_Title" : "Reinstall_Upgrade_Failed_Title");
                CompleteTip = GetResourceValue(isSuccess ? "Reinstall_Upgrade_Success_Description" : "Reinstall_Upgrade_Failed_Description");
            }
            // On failure the main button reads as a retry and a second back button is shown; on
            // success only the main button is shown.
            YesConnect = GetResourceValue(isSuccess ? "Pepair_Flash_Rom_Complete_Done" : "Reinstall_Failed_TryAgain");
            if (!isSuccess)
                NoContent = GetResourceValue("Reinstall_Failed_Back");
            ShowNoContent = !isSuccess;
            if (isSuccess)
                CompleteAnimation = new Module.Base.View.Animation.AnimationFinishedSuccessView();
            else
                CompleteAnimation = new Module.Base.View.Animation.AnimationFinishedFailedView();

            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
        }

        private void Commit()
        {
            string serialNumber = (ModuleParameter as ReinstallModuleParameter).SerialNumber;
            string deviceName = (ModuleParameter as ReinstallModuleParameter).DeviceName;
            CommitDevice(PageType.ReinstallOSComplete, serialNumber, deviceName);
        }
    }
}
