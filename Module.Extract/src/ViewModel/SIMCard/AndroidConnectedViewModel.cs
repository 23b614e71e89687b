/*
 * Drives the SIM card page shown once an Android device is connected. On each visit it records the
 * device serial in the shared SIM parameter, checks the device for a SIM card on a background
 * task, and then updates the picture and message on the UI thread. Continue clears the back flag
 * and moves to the SIM content view. Going back returns to the SIM main view. A disconnect of the
 * recorded device sends the user to the not-connected view.
 */
using Core.AndroidSupport.AdbTool;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.CommonControl.Guide;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Project.Events.FunctionButton;
using Service.Android.Connection;
using System;
using Utilities;
using Utilities.ThreadInvoke;
using Module.Base.Utilities;
using Core.Tracing.Enum;
using Module.Extract.Model;
using System.Threading.Tasks;

namespace Module.Extract.ViewModel.SIMCard
{
    public class AndroidConnectedViewModel : DeviceConnectedViewModel
    {
        public override void OnCommandNext()
        {
            (ModuleParameter as ExtractModuleParameter).sIMParameter.IsBack = false;
            ModuleParameter.SubmitAction(EventAction.SIMCardTransferContinueClicked, TrackingLableType.None, "Click");
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_SIM_Content);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitUI();
            ModuleParameter.SubmitAction(EventAction.SIMCardTransferPageView);
        }
        private void InitUI()
        {
            FunctionInvoke.InvokeByTaskFactory(() =>
            {
                // The serial read here becomes DeviceNumber, which OnDeviceDisconnect later
                // compares against incoming disconnect events.
                var number = _currentDevice.SerialNumber;
                (ModuleParameter as ExtractModuleParameter).sIMParameter.DeviceNumber = number;
                // The ADB check runs inside the background task; only the bound image and info
                // properties are set back on the main thread.
                bool findSimcard = AdbHelper.IsHasSimcard(number);
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    if (findSimcard)
                    {
                        DeviceImg = GetImageSourceValue("IMG_AndroidConnect_Connected_SIMCard");
                    }
                    else
                    {
                        // With no SIM, both the image and an explanatory message are set; with a
                        // SIM, only the image changes.
                        DeviceImg = GetImageSourceValue("IMG_AndroidConnect_Connected_NoSIM");
                        DeviceInfo = GetResourceValue("Extract_Sim_NoSim");
                    }
                });
            }, 0, TaskCreationOptions.None, null, null);
        }

        public override void OnDeviceDisconnect(AdbDevice device)
        {
            string number = (ModuleParameter as ExtractModuleParameter).sIMParameter.DeviceNumber;
            // Only the device tracked by this page counts. If no serial has been stored yet,
            // comparing against null gives false and the event is ignored.
            if (device.SerialNumber.Equals(number))
            {
                RequestNavigate("Extract_MainView", NavigationName.Extract_SIM_Not_Connect_Android);
            }
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_SIM_Main_View);
        }
    }
}
