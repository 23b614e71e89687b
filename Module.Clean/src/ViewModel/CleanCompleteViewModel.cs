/*
 * Shows the last page of a clean run, using the results stored in the shared CleanModuleParameter
 * and in ResultDataManager. On navigation it chooses success or failure text and reports a result
 * label for tracking. After a run that succeeded, it also raises a stored usage count. Both
 * buttons report the click and then navigate back into the module.
 */
using Module.Clean.Model;
using Module.Base.Model.Parameter;
using Utilities.UnitConversion;
using Service.DllResSvrLibrary;
using CommonServiceLocator;
using Module.Base.ViewModel.Complete;
using Prism.Regions;
using Project.Enums.Control;
using Utilities.AppTool;
using Core.Tracing.Enum;
using Utilities.Extensions;

namespace Module.Clean.ViewModel
{
    public class CleanCompleteViewModel : CompletedBaseViewModel
    {
        public override void OnCommandLeftButton()
        {
            CleanModuleParameter param = ModuleParameter as CleanModuleParameter;
            // The tracking label is Done or Try, chosen by IsTransferSuccess, the same flag that
            // chooses the left button's text in InitUI.
            ModuleParameter.SubmitAction(EventAction.TransferClick, TrackingLableType.Button, param.CleanType, ModuleParameter.IsTransferSuccess ? "Done" : "Try");
            if (ModuleParameter.IsTransferSuccess)
            {
                RequestNavigate("Clean_MainView", Project.Enums.Control.NavigationName.CleanHomeView);
            }
            else
            {
                // After a failed run, the left button goes back to the data list instead of the
                // home page.
                RequestNavigate("Clean_MainView", Project.Enums.Control.NavigationName.DataDisplayView);
            }
        }

        public override void OnCommandRightButton()
        {
            CleanModuleParameter param = ModuleParameter as CleanModuleParameter;
            ModuleParameter.SubmitAction(EventAction.TransferClick, TrackingLableType.Button, param.CleanType, "Back");
            RequestNavigate("Clean_MainView", Project.Enums.Control.NavigationName.CleanHomeView);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitUI();
        }
        private void InitUI()
        {
            CleanModuleParameter param = ModuleParameter as CleanModuleParameter;
            // Compares the total with the success count. For example, 10 of 10 gives Successfully,
            // 0 gives Failure, and 4 of 10 gives Partial Success.
            var resultTitle = param.TotalCount == ResultDataManager.Instance.SuccessCount ? "Successfully" :
                ResultDataManager.Instance.SuccessCount == 0 ? "Failure" : "Partial Success";
            this.ModuleParameter.SubmitAction(EventAction.TransferClick, TrackingLableType.Result, param.CleanType, resultTitle);

            // CleaningViewModel sets IsTransferSuccess to true when at least one item was cleaned,
            // so a partial success also takes this branch.
            if (ModuleParameter.IsTransferSuccess)
            {
                CompleteTitle = GetResourceValue("Clean_Complete_Success_Title");
                // Turns the summed size of the cleaned items into a readable size string for the
                // tip.
                var size = UnitTool.GetFileSizeString(param.SuccessSize, 2);
                CompleteTip = GetResourceValue("Clean_Complete_Success_Tip").Format(ResultDataManager.Instance.SuccessCount,size);
                YesConnect = GetResourceValue("Clean_Complete_Success_Button");
                ErrorTipContent = GetResourceValue("Clean_Complete_Failed_Tip");
                ShowNoContent = false;

                //统计次数
                IRegisterService registerService = ServiceLocator.Current.GetInstance<IRegisterService>();
                // Only the used count matters here. It goes up by one for each successful run
                // until it reaches 3, and is left as it is after that.
                var (total, used) = registerService.ReadUsedTimes();
                if (used < 3)
                    registerService.UpdateUsedTimes("clean", used + 1);
            }
            else
            {
                CompleteTitle = GetResourceValue("Clean_Complete_Failed_Title");
                var size = UnitTool.GetFileSizeString(param.SuccessSize, 2);
                CompleteTip = GetResourceValue("Clean_Complete_Failed_Tip").Format(ResultDataManager.Instance.SuccessCount,size);
                YesConnect = GetResourceValue("Clean_Complete_Failed_Button");
                ShowNoContent = true;
                NoContent = GetResourceValue("Clean_Complete_Failed_Button1");
                ErrorTipContent = GetResourceValue("Clean_Complete_Failed_Tip");
            }
            // The error tip is shown only after a run in which nothing was cleaned.
            ShowErrorTip = ! param.IsTransferSuccess;
        }

    }
}
