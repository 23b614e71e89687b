/*
 * Adapts the shared enter-recovery guide to the broken-phone extraction flow. It marks the guide
 * as belonging to the extract module and adds tracking on entry and on continue using the
 * SelectedTypeString stored by the home page. Continuing opens the brand view.
 */
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.ViewModel.CommonControl.Guide;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Service.Android.Connection;
using System.Runtime.CompilerServices;
using Core.Tracing.Enum;
using Module.Extract.Model;

namespace Module.Extract.ViewModel.SystemBrokenPhone
{
    public class RecoveryGuideViewModel : EnterRecoveryViewModel
    {
        public RecoveryGuideViewModel() : base()
        {
            // Set in the constructor, before any navigation reaches the base OnNavigatedTo.
            IsExtractModule = true;
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // The hard cast requires ModuleParameter to be an ExtractModuleParameter; any other
            // type throws InvalidCastException.
            ModuleParameter.SubmitAction(EventAction.RepairSystemEnterRecoveryPageView, TrackingLableType.DataType, ((ExtractModuleParameter)ModuleParameter).SelectedTypeString);
        }

        public override void NextPage()
        {
            ModuleParameter.SubmitAction(EventAction.RepairSystemEnterRecoveryContinueClicked, TrackingLableType.SelectedDataType, "Click", ((ExtractModuleParameter)ModuleParameter).SelectedTypeString);
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_BrokenPhone_Brand);
        }

        public override string SetRecoveryGuideStep()
        {
            return "Extract_Broken_Content";
        }
    }
}
