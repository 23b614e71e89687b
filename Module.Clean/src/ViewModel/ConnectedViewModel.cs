/*
 * Handles the device-connected page and shows the connected-phone image. Next copies the current
 * device's serial number and name into the shared CleanModuleParameter, then opens the data list.
 * The cleaning page later uses that serial number to match disconnects.
 */
using System;
using Prism.Regions;
using Project.Enums.Control;
using Module.Base.ViewModel.CommonControl.Guide;
using Project.AndroidData.Connect;
using Module.Base.ViewModel.Module;
using Module.Base.Model.Parameter;
using Module.Clean.Model;
using Core.Tracing.Enum;

namespace Module.Clean.ViewModel
{
    public class ConnectedViewModel : DeviceConnectedViewModel
    {

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            DeviceImg = GetImageSourceValue("IMG_AndroidConnect_Connected_Phone");
            ModuleParameter.SubmitAction(EventAction.DeviceConnected);
        }

        /// <summary>
        /// The serial and name are stored before navigating, because the later pages read them from
        /// the shared parameter.
        /// </summary>
        public override void OnCommandNext()
        {
            ((CleanModuleParameter)this.ModuleParameter).SerialNumber = this._currentDevice.SerialNumber;
            ((CleanModuleParameter)this.ModuleParameter).DeviceName = this._currentDevice.DeviceInfo.deviceName;
            RequestNavigate("Clean_MainView", NavigationName.DataDisplayView);
            ModuleParameter.SubmitAction(EventAction.DeviceConnectedPageClick, TrackingLableType.Type, "Click");
        }

        /// <summary>
        /// A disconnect on this page calls the OnGoBackEvent override below, which returns to the
        /// module's home page.
        /// </summary>
        public override void OnDeviceDisconnect(AdbDevice device)
        {
           (this as ModuleBase)?.OnGoBackEvent();
        }

        public override void OnGoBackEvent()
        {
            RequestNavigate("Clean_MainView", NavigationName.CleanHomeView);
        }
    }
}
