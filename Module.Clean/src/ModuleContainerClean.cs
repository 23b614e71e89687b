/*
 * Registers the cleaning module with the container. It puts one CleanService instance behind
 * IClean and pairs each view with its view model under a navigation name.
 */
using Module.Base;
using Prism.Ioc;
using Project.Enums.Control;
using Core.Tracing.Enum;
using Service.Clean;
using Module.Clean.View;
using Module.Clean.ViewModel;

namespace Module.Clean;

public class ModuleContainerClean : ContainerBase
{
    public override void OnInitialized(IContainerProvider containerProvider)
    {

    }

    public override void OnRegisterTypes()
    {
        // Only one instance is registered, so CleaningViewModel gets this same object through its
        // constructor.
        RegisterInstance<IClean>(new CleanService());

        RegisterForNavigation<MainView, MainViewModel>(NavigationName.Clean);
        RegisterForNavigation<CleanHomeView, CleanHomeViewModel>(NavigationName.CleanHomeView);
        // CleanHomeViewModel chooses between these two targets depending on whether a device is
        // present.
        RegisterForNavigation<NotConnectView, NotConnectViewModel>(NavigationName.AndroidNoConnedView);
        RegisterForNavigation<ConnectedView, ConnectedViewModel>(NavigationName.AndroidConnedView);
        RegisterForNavigation<DataDisplayView, DataDisplayViewModel>(NavigationName.DataDisplayView);
        RegisterForNavigation<CleaningView, CleaningViewModel>(NavigationName.CleaningView);
        RegisterForNavigation<CleanCompleteView, CleanCompleteViewModel>(NavigationName.CleanCompleteView);
    }
}
