/*
 * Shows the failure result. It marks the process as unsuccessful, then sets a failure title, a
 * tip, and a single retry button. Retry, the tip's command and going back all return the flow to
 * the introduction step.
 */
using Module.Base;
using Module.Base.Utilities;
using Module.Base.ViewModel.Complete;
using Module.PasswordManager.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using Service.iOSSupport.Model;

namespace Module.PasswordManager.ViewModel
{
    public class FailedViewModel : CompletedBase<ParameterPasswordManager>
    {
        protected override void OnEnterView(NavigationContext navigationContext)
        {
            // The flag is cleared before base.OnEnterView runs, so the base code already sees the
            // process as failed.
            ModuleParameter.IsProcessSuccess = false;
            base.OnEnterView(navigationContext);
            IsShowButtonLeft = false;
            IsShowButtonRight = true;
            ButtonTextRight = GetResourceStringValue("Button_Retry");
            CompleteTitle = GetResourceStringValue("PasswordManage_Failed_Title");
            // The tip is given a command bound to OnRightButtonClick, so activating it does the
            // same as pressing retry.
            CreateCompleteSuccessTip(GetResourceStringValue("PasswordManage_Failed_Tips"), "", "", new DelegateCommand(OnRightButtonClick));
        }

        protected override void OnGoBack()
        {
            base.OnGoBack();
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerIntroduction, Project.Structure.SEnum.NavigationAnimationType.NextForward);
        }

        /// <summary>
        /// The left button is hidden when the view opens, so this handler is left empty.
        /// </summary>
        protected override void OnLeftButtonClick()
        {
        }

        protected override void OnRightButtonClick()
        {
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerIntroduction, Project.Structure.SEnum.NavigationAnimationType.NextForward);
        }
    }
}
