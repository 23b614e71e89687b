/*
 * Entry screen of the repair flow, whose Next command picks a route from what AndroidConnect
 * currently sees. An ADB Samsung device goes straight to the system-software view. A Samsung
 * device seen only over USB first has its ROM info read over MTP on a worker thread, then goes to
 * the same view on success or to the cable-connection guide on failure. A non-Samsung device gets
 * an error dialog, and with no device the brand window opens before the cable guide.
 */
using Module.Base.ViewModel.Module;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Module.Repair.Model;
using Service.Android.Rom;
using Service.Android.Rom.Model;
using Service.Android.Connection;
using Utilities.ThreadInvoke;
using Core.Samsung.Interface;
using Module.Base.Model.Parameter;
using Core.Tracing.Enum;

namespace Module.Repair.ViewModel
{
    public class RepairHomeViewModel : ModuleBase
    {
        /// <summary>
        /// Written on the worker thread and read back on the main thread in the completion
        /// callback.
        /// </summary>
        SamRomModel samRomModel;
        public RepairHomeViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);
        }
        private void OnCommandNext()
        {
            base.ModuleParameter.SubmitAction(EventAction.Repair_Home_Button, TrackingLableType.Event, "Click");
            // The checks run in priority order, so an ADB Samsung device is used even when a USB
            // Samsung device is also present.
            if (AndroidConnect.Instance.IsHasSamsungDevice)
            {
                ((RepairModuleParameter)base.ModuleParameter).adbDevice = AndroidConnect.Instance.GetSamsungDevice;
                base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Used_Android_System_Software_To_Brush_View);
                return;
            }
            if (AndroidConnect.Instance.IsHasUsbSamsungDevice)
            {
                IsLoading = true;
                FunctionInvoke.InvokeByThread(() =>
                {
                    // Cleared first so that a model left over from an earlier click cannot be
                    // taken as the result of this read.
                    samRomModel = null;
                    GetMTPRomInfo getMTP = new GetMTPRomInfo();
                    samRomModel = getMTP.GetSamsungRomModel();
                }, "Get_MTP_RomInfo", (string errorEvent) =>
                {

                }, (bool result) =>
                {
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        IsLoading = false;
                        // On success both the USB device and the model are stored in the module
                        // parameter, so they go with it to the next view.
                        if (samRomModel != null)
                        {
                            ((RepairModuleParameter)base.ModuleParameter).usbDevice = AndroidConnect.Instance.GetSamsungUsbDevice;
                            ((RepairModuleParameter)base.ModuleParameter).SamRomModel = samRomModel;
                            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Used_Android_System_Software_To_Brush_View);
                        }
                        else
                        {
                            // A failed read sends the user to the cable-connection guide, with the
                            // welcome view as the previous view and Samsung as the brand.
                            GuideParameter guideSamsung = new GuideParameter()
                            {
                                PreRegionName = Region_Repair.Repair_MainView_Name,
                                PreViewName = NavigationName.Repair_Welcome_View,
                                BrandEnum = Module.Base.Enums.BrandEnum.Samsung,
                            };
                            base.AddNavigateParameter(NavigationParameter.Repair, guideSamsung);
                            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Android_Connected_With_Data_Cable_View);
                        }
                    });
                });
            }
            else if (AndroidConnect.Instance.IsHasNotSamsungDevice)
            {
                base.OpenConfirmationWindow(GetResourceValue("Bypass_Error_Message_Device"));
            }
            else
            {
                // After the brand window is opened and the click is logged, OnNext sends the user
                // to the same cable guide that a failed MTP read leads to.
                base.OpenDialogWindow(DialogWindowName.SelectBrandWindow, "", true);
                base.ModuleParameter.SubmitAction(EventAction.Repair_Select_Brand_Button, TrackingLableType.Event, "Click");
                OnNext();
            }
        }
        private bool isLoading;

        public bool IsLoading
        {
            get { return isLoading; }
            set { SetProperty(ref isLoading, value); }
        }

        private void OnNext()
        {
            GuideParameter guideSamsung = new GuideParameter()
            {
                PreRegionName = Region_Repair.Repair_MainView_Name,
                PreViewName = NavigationName.Repair_Welcome_View,
                BrandEnum = Module.Base.Enums.BrandEnum.Samsung,
            };
            base.AddNavigateParameter(NavigationParameter.Repair, guideSamsung);
            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Android_Connected_With_Data_Cable_View);
        }

        public DelegateCommand CommandNext { get; }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            base.ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            base.ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            base.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            base.ModuleParameter.SubmitAction(EventAction.Repair_Home_View);
        }
    }
}
