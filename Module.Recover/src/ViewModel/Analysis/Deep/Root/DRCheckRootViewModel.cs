/*
 * Checks whether the selected device is rooted when the page opens, then sends the flow onward. A
 * rooted device goes to the main guide. Any other result goes to the not-rooted tip, or to the
 * connect tip if the device is no longer available. The navigation bar's home and back buttons are
 * disabled while the check runs.
 */
using Module.Recover.Model;
using Project.Enums.Control;
using Project.Events.FunctionButton;
using Prism.Events;
using Prism.Regions;
using Service.Android.Device;
using Core.Tracing.Enum;

namespace Module.Recover.ViewModel.Analysis.Deep.Root
{
    class DRCheckRootViewModel : DRRootProcessViewModelBase
    {
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(false);
            base.OnNavigatedTo(navigationContext);
            this.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = false;
            this.ModuleParameter.NavigationBarVM.IsBackButtonEnabled = false;
            this.ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            this.ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            CheckDeviceIsRoot();
        }

        private void CheckDeviceIsRoot()
        {
            // Cleared before each check so that a failure flag left from an earlier attempt does
            // not carry into this one.
            _recoverModuleParameter.DeviceRecoverParameter.IsRootedFailed = false;
            // Snapshot of ModulePageGuide. Both callbacks compare against it and drop their result
            // if the value has changed since the check began, so a late answer does not trigger
            // navigation.
            string guide = ModulePageGuide;
            Utilities.ThreadInvoke.FunctionInvoke.InvokeByThread(() =>
            {
                bool isRoot = AndroidDeviceTool.Instance.CheckIsRoot(_recoverModuleParameter.DeviceRecoverParameter.DeviceNumber);
                if (!guide.Equals(ModulePageGuide))return;
                if (isRoot)
                {
                    _recoverModuleParameter.DeviceRecoverParameter.TrackingFrom = "Rooted";
                    _recoverModuleParameter.DeviceRecoverParameter.IsRooted = true;
                    RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_GuideMain);
                }
                else
                {
                    _recoverModuleParameter.DeviceRecoverParameter.IsRooted = false;
                    GoToNotRootView();
                }
            }, "CheckRoot", (string error) =>
            {
                // A failed check is treated like an unrooted device, subject to the same snapshot
                // test.
                if (guide.Equals(ModulePageGuide))
                    GoToNotRootView();
            });
        }

        private void GoToNotRootView()
        {
            // Device availability decides between explaining how to root and asking the user to
            // connect again.
            if (AndroidDeviceTool.Instance.IsDeviceAvailable(_recoverModuleParameter.DeviceRecoverParameter.DeviceNumber))
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AnalysisNotRootTip);
            else
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AnalysisConnectTip);
        }
    }
}
