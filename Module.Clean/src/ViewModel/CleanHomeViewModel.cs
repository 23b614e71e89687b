/*
 * Drives the module's start page. On arrival it sets the navigation bar to show an enabled Home
 * button with no Back button, and it records a page-enter event. The Next command opens the
 * connected or the not-connected page, depending on whether a device is present when clicked.
 */
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Module.Base.ViewModel.Module;
using Service.Android.Connection;
using Module.Base.Model;
using Module.Base.Model.Parameter;
using Core.Tracing.Enum;

namespace Module.Clean.ViewModel
{
    public class CleanHomeViewModel : ModuleBase
    {
        public CleanHomeViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            ModuleParameter.SubmitAction(EventAction.EnterPage);
        }

        private void OnCommandNext()
        {
            ModuleParameter.SubmitAction(EventAction.DeviceConnectPageClick, TrackingLableType.Type, "Click");
            // Device presence is read once, at the moment of the click; if the device disconnects
            // later, the connected page deals with it.
            if (AndroidConnect.Instance.IsHasDevice)
            {
                RequestNavigate("Clean_MainView", NavigationName.AndroidConnedView);
            }
            else
            {
                RequestNavigate("Clean_MainView", NavigationName.AndroidNoConnedView);
            }
        }

        public DelegateCommand CommandNext { get; }

    }
}
