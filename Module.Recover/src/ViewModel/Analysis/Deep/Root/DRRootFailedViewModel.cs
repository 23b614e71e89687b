/*
 * Backs the page shown when rooting the device failed. It offers a retry of the scan, a cancel
 * back to an earlier chooser, and three buttons that open web pages from resource keys. Tracking
 * events carry the selected-category string from the module parameter, which OnNavigatedTo caches
 * in _parameter. The command handlers read that field, so they rely on navigation having happened
 * first.
 */
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Recover.Model;
using Project.Enums.Control;
using Prism.Commands;
using Prism.Regions;
using Service.Android.Device;
using Core.Tracing.Enum;
using Utilities.TWeb;

namespace Module.Recover.ViewModel.Analysis.Deep.Root
{
    class DRRootFailedViewModel : DRRootProcessViewModelBase
    {
        public DelegateCommand CommandScaning { private set; get; }
        public DelegateCommand CommandCancel { private set; get; }
        public DelegateCommand CommandKingRoot { private set; get; }
        public DelegateCommand CommandiRoot { private set; get; }
        public DelegateCommand CommandOtherTool { private set; get; }

        RecoverModuleParameter _parameter;
        public DRRootFailedViewModel()
        {
            CommandScaning = new DelegateCommand(OnCommandScaning);
            CommandCancel = new DelegateCommand(OnCommandCancel);
            CommandKingRoot = new DelegateCommand(OnCommandKingRoot);
            CommandiRoot = new DelegateCommand(OnCommandiRoot);
            CommandOtherTool = new DelegateCommand(OnCommandOtherTool);
            
        }

        void OnCommandKingRoot()
        {
            WebTool.OpenWebPage(GetResourceValue("URL_KingRoot"));
        }
        void OnCommandiRoot()
        {
            WebTool.OpenWebPage(GetResourceValue("URL_iRoot"));
        }
        /// <summary>
        /// Retry goes on to the main guide only if the chosen device is still available. Otherwise
        /// it logs a warning and follows the cancel path.
        /// </summary>
        void OnCommandScaning()
        {
            RecoverModuleParameter parameter = (RecoverModuleParameter)ModuleParameter;
            if (AndroidDeviceTool.Instance.IsDeviceAvailable(parameter.DeviceRecoverParameter.DeviceNumber))
            {
                ModuleParameter.SubmitAction(EventAction.DRRootFailedRetryScanClick, TrackingLableType.ClickDataCategory, new object[] { "Click", _parameter.TrackingSelectedCategoryString });
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_GuideMain);
            }
            else
            {
                WriteWarning($"device <{parameter.DeviceRecoverParameter.DeviceNumber}> is not available");
                OnCommandCancel();
            }
        }

        /// <summary>
        /// Going back runs the cancel path first, which records the cancel click and requests
        /// navigation. The base class then does its own back handling.
        /// </summary>
        public override void OnGoBackEvent()
        {
            OnCommandCancel();
            base.OnGoBackEvent();
        }

        void OnCommandCancel()
        {
            ModuleParameter.SubmitAction(EventAction.DRRootFailedCancelClick, TrackingLableType.ClickDataCategory, new object[] { "Click", _parameter.TrackingSelectedCategoryString });
            // Deep-recovery runs return to the path chooser; all others return to the category
            // chooser.
            if (_recoverModuleParameter.DeviceRecoverParameter.IsDeepRecover)
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_GuidePathChooese);
            else
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_GuideCategoryChooese);
        }

        void OnCommandOtherTool()
        {
            WebTool.OpenWebPage(GetResourceValue("URL_RootSoft_Recommond"));
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Cached before the tracking call below and before any command can run, because both
            // use it.
            _parameter = (RecoverModuleParameter)ModuleParameter;
            this.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            this.ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            this.ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            this.ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            ModuleParameter.SubmitAction(EventAction.DRRootFailedShowed, TrackingLableType.DataCategory, new object[] { _parameter.TrackingSelectedCategoryString });
        }
    }
}
