/*
 * Serves as the entry page of SD card recovery, where the user picks standard recovery of deleted
 * data or advanced recovery. On Next it creates a fresh SDCardRecoverParameter holding that
 * choice, stores it on the module parameter, and navigates into the guide flow.
 * PartitionTool.IsHasDriver decides which GuideParameter is used and which view is shown first.
 * Navigating here hides the back button, publishes that function buttons are enabled and reports
 * module start. Going back returns to the module select page.
 */
namespace Module.Recover.ViewModel.Analysis.SDCard
{
    using Project.Enums.Control;
    using Module.Base.Model.Parameter;
    using Module.Base.ViewModel.Module;
    using Module.Recover.Model;
    using Module.Recover.Model.SDCard;
    using PartitionScan.Utilities;
    using Core.Tracing.Enum;
    using Prism.Commands;
    using Prism.Regions;

    /// <summary>
    /// sd卡恢复主viewmodel
    /// </summary>
    public class SRMainViewModel : ModuleBase
    {
        private DelegateCommand commandNext;

        /// <summary>
        /// Defaults to true, so standard recovery is preselected and reported as "Standard
        /// Recovery" unless the user changes it.
        /// </summary>
        private bool isRecoverFromDelete = true;

        /// <summary>
        /// 是否是被删除恢复
        /// </summary>
        public bool IsRecoverFromDelete
        {
            get { return isRecoverFromDelete; }
            set { SetProperty(ref isRecoverFromDelete, value); }
        }

        /// <summary>
        /// Tname规划: Module.Recover.Analysis.SDCard.Content
        /// </summary>
        public DelegateCommand CommandNext
        {
            get { return commandNext; }
            set { SetProperty(ref commandNext, value); }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SRMainViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);
        }

        private void OnCommandNext()
        {
            //点击next后埋点统计，备份方式
            ModuleParameter.SubmitAction(EventAction.Click, TrackingLableType.LogClick, new object[] { "Click", IsRecoverFromDelete ? "Standard Recovery" : "Advanced Recovery" });

            // A new parameter is created on each Next, so any disk or scanner chosen in an earlier
            // pass is dropped.
            var recoverParameter = new SDCardRecoverParameter();
            recoverParameter.isScanDeletedData = IsRecoverFromDelete;

            // Shows the back button that OnNavigatedTo hides on this page.
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;

            (ModuleParameter as RecoverModuleParameter).FuntionType = Enums.FunctionType.SDCard;
            (ModuleParameter as RecoverModuleParameter).SDCardParameter = recoverParameter;

            // Passes the module parameter along so the guide views receive the
            // SDCardRecoverParameter set above.
            AddNavigateParameter(NavigationParameter.NaviParameter, ModuleParameter);

            //连接
            GuideParameter parameter;
            // With a driver present, the not-connected view opens first, with
            // SDRecoverConnectedView as its next target for when a card is inserted. Without one,
            // the connect-mode view opens, with the not-connected view as its next target. Both
            // cases use FunctionSelectView as the previous view.
            if (PartitionTool.Instance.IsHasDriver)
            {
                parameter = new GuideParameter
                {
                    NextViewName = NavigationName.SDRecoverConnectedView,
                    PreViewName = NavigationName.FunctionSelectView,
                    NextRegionName = RecoverConstant.Recover_SwitchFunction,
                    PreRegionName = RecoverConstant.Recover_SwitchFunction,
                };
                AddNavigateParameter(NavigationParameter.GuideParameter, parameter);
                RequestNavigate(RecoverConstant.Recover_SwitchFunction, NavigationName.SDRecoverNotConnectedView);
            }
            else
            {
                parameter = new GuideParameter
                {
                    NextViewName = NavigationName.SDRecoverNotConnectedView,
                    PreViewName = NavigationName.FunctionSelectView,
                    NextRegionName = RecoverConstant.Recover_SwitchFunction,
                    PreRegionName = RecoverConstant.Recover_SwitchFunction,
                };
                AddNavigateParameter(NavigationParameter.GuideParameter, parameter);
                RequestNavigate(RecoverConstant.Recover_SwitchFunction, NavigationName.SDRecoverConnectModeView);
            }
        }

        ///<summary>
        ///导航离开
        ///</summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        ///<summary>
        ///导航至
        ///</summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // Hidden on this page and shown again by OnCommandNext when the guide flow starts.
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;

            // Publishes true so that function buttons are enabled while this page is shown.
            GetEvent<Project.Events.FunctionButton.FunctionButtonEnabledChanged<bool>>().Publish(true);
            ModuleParameter.SubmitAction(EventAction.ModuleStart);
        }

        public override void OnGoBackEvent()
        {
            // Back leaves the module and returns to the module select page in the shell region.
            RequestNavigate(RecoverConstant.Shell_MainView, NavigationName.ModuleSelectPage);
            base.OnGoBackEvent();
        }
    }
}
