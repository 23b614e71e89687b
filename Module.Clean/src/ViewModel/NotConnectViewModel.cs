using Module.Base.ViewModel.CommonControl.Guide;
using Project.AndroidData.Connect;
using Project.Enums.Control;

namespace Module.Clean.ViewModel
{
    /// <summary>
    /// Shown while no Android device is connected; it moves on to the connected page as soon as one is.
    /// </summary>
    public class NotConnectViewModel : DeviceNotConnectedViewModel
    {
        public override void OnDeviceConnected(AdbDevice device)
        {
            RequestNavigate("Clean_MainView", NavigationName.AndroidConnedView);
        }

        public override void OnGoBackEvent()
        {
            RequestNavigate("Clean_MainView", NavigationName.CleanHomeView);
        }
    }
}
