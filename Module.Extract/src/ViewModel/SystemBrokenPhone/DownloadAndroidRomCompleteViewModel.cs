/*
 * Result page shown after a ROM download; ModuleParameter.IsTransferSuccess decides both its texts
 * and where the left button leads. InitUI runs on each navigation to the page and fills in the
 * success or failure title, tip and button label. After success, the left button goes to
 * GuideForYou with a GuideParameter naming this page as the previous view and
 * Right_RepairBroken_Step3 as the next. After failure, the button and the back action both return
 * to the damaged-phone home page.
 */
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.View.Animation;
using Module.Base.ViewModel.Complete;
using Module.Extract.Model;
using Project.Enums.Control;
using System;

namespace Module.Extract.ViewModel.SystemBrokenPhone
{
    /// <summary>
    /// 下载完成页面
    /// </summary>
    public class DownloadAndroidRomCompleteViewModel : CompletedBaseViewModel
    {
        public override void OnCommandLeftButton()
        {
            // A failed download turns the left button into a retry that goes back to the
            // damaged-phone home page. ModuleParameter must be an ExtractModuleParameter, or the
            // 'as' casts below give null and the property reads throw NullReferenceException.
            if (!ModuleParameter.IsTransferSuccess)
            {
                RequestNavigate("Extract_SwitchFunction", NavigationName.ExtractPhoneHomeSystemDamaged);
                return;
            }

            GuideParameter parameter = new GuideParameter()
            {
                PreRegionName = "Extract_SwitchFunction",
                PreViewName = NavigationName.ExtractPhoneDownloadAndroidDeviceRomComplete,
                NextRegionName = "Extract_SwitchFunction",
                NextViewName = NavigationName.Right_RepairBroken_Step3,
                SelectedCategoryString = (ModuleParameter as ExtractModuleParameter).SelectedTypeString
            };
            // Stored as the WorkingParameter navigation value so the GuideForYou navigation
            // carries the previous and next views.
            AddNavigateParameter(NavigationParameter.WorkingParameter, parameter);
            ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.Click, TrackingLableType.Phone, "Click", (ModuleParameter as ExtractModuleParameter).SelectedTypeString);
            // A false result from CheckIsRegisted ends the method without navigating.
            if (!CheckIsRegisted(PageType.GuideForYou, string.Empty, true)) return;
            RequestNavigate("Extract_SwitchFunction", NavigationName.GuideForYou);
        }

        public override void OnCommandRightButton()
        {

        }

        public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitUI();
        }

        private void InitUI()
        {
            // The left button label follows the same split as OnCommandLeftButton: start repair
            // after success, retry after failure.
            if (ModuleParameter.IsTransferSuccess)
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

            ShowNoContent = false;
            CompleteAnimation = new AnimationDownloadFirmwareCompleteView();
            // Back and home are both enabled here so the user can leave the page.
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
        }

        public override void OnGoBackEvent()
        {
            // Back always returns to the damaged-phone home page, the same target as the failure
            // retry.
            RequestNavigate("Extract_SwitchFunction", NavigationName.ExtractPhoneHomeSystemDamaged);
        }
    }
}
