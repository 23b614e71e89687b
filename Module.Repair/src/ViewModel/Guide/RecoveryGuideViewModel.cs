/*
 * Repair-specific recovery-mode guide that reuses EnterRecoveryViewModel. It supplies its own
 * content resource key, logs the view and the Continue click, and moves on to
 * Repair_Rom_Read_Progress_Bar_Of_Software_To_Be_Used.
 */
using Core.Tracing.Enum;
using Module.Base.ViewModel.CommonControl.Guide;
using Prism.Regions;
using Project.Enums.Control;
using Project.Events;
using Utilities;
using Utilities.ThreadInvoke;

namespace Module.Repair.ViewModel.Guide
{
    public class RecoveryGuideViewModel : EnterRecoveryViewModel
    {
        public override void NextPage()
        {
            base.ModuleParameter.SubmitAction(EventAction.Repair_Recovery_Mode_Continue_Button, TrackingLableType.Event, "Click");
            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Rom_Read_Progress_Bar_Of_Software_To_Be_Used);
        }

        public override string SetRecoveryGuideStep()
        {
            // Returned as a resource key, not as display text.
            return "Repair_Recovery_Content";
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            base.ModuleParameter.SubmitAction(EventAction.Repair_Recovery_Mode_Guide_View);
        }
    }
}
