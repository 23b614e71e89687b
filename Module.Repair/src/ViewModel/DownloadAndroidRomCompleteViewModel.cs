/*
 * Result page shown after a ROM download. InitUI picks the title, tip and button text from
 * ModuleParameter.IsTransferSuccess, which the download page sets before navigating here. After a
 * failure the left button goes back to retry; after a success it passes a guide parameter and
 * routes toward flashing through a process-check step. The right button does nothing, and the
 * bar's back button returns to the repair home page.
 */
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.View.Animation;
using Module.Base.ViewModel.Complete;
using Project.Enums.Control;
using Prism.Regions;
using Service.Android;
using Utilities;

namespace Module.Repair.ViewModel
{
    public class DownloadAndroidRomCompleteViewModel : CompletedBaseViewModel
    {
        public override void OnCommandLeftButton()
        {
            // On failure the button reads Button_Retry and simply goes back.
            if (!this.ModuleParameter.IsTransferSuccess)
            {
                this.OnBack("");
                return;
            }
            // The guide page gets both ends of the route: this page to return to and the flash
            // page to continue to.
            var param = new GuideParameter
            {
                PreRegionName = RegionNames.Repair_MainView,
                PreViewName = NavigationName.Repair_Download_Android_Rom_Complete,
                NextRegionName = RegionNames.Repair_MainView,
                NextViewName = NavigationName.Repair_Flash_Rom,
            };

            this.AddNavigateParameter(NavigationParameter.GuideParamter, param);


            this.ModuleParameter.SubmitAction(EventAction.DidClickButton, default(TrackingLableType), "Click");

            // When CheckIsRegisted returns false the flow stops here, after the click has already
            // been tracked.
            if (!CheckIsRegisted(PageType.StopAndroidProcess, "", true))
            {
                return;
            }

            this.RequestNavigate(RegionNames.Repair_MainView, NavigationName.PreventingRunningGuideFlashRom);

        }

        public override void OnCommandRightButton()
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            InitUI();
        }

        private void InitUI()
        {
            #region Init Text
            if (this.ModuleParameter.IsTransferSuccess)
            {
                CompleteTitle = GetResourceValue("Pepair_Download_Rom_Complete_Title");
                CompleteTip = GetResourceValue("Pepair_Download_Rom_Complete_Tip");
                YesConnect = GetResourceValue("Pepair_Download_Rom_Complete_StartRepair");
            }
            else
            {
                CompleteTitle = GetResourceValue("Repair_Download_Rom_Failed_Title");
                CompleteTip = GetResourceValue("Repair_Download_Rom_Failed_Tip");
                YesConnect = GetResourceValue("Button_Retry");
            }
            #endregion

            this.ShowNoContent = false;
            this.CompleteAnimation = new AnimationDownloadFirmwareCompleteView();

            // Re-enables the back and home buttons that the download page disabled while it ran.
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
        }

        public override void OnGoBackEvent()
        {
            this.RequestNavigate(RegionNames.Repair_MainView, NavigationName.Repair_Home);
        }
    }
}
