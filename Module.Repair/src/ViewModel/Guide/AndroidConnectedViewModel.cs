/*
 * Shows the Android system version of the connected Samsung phone before the repair continues.
 * With an ADB device it reads the ROM info on a worker thread and publishes PDAVersion on the main
 * thread. With only a USB device it reuses the SamRomModel already stored in the module parameter,
 * and with neither it goes back to the welcome view. The start command passes the model on through
 * RepairModuleParameter, and a Samsung USB disconnect while the view is open returns to the
 * welcome view.
 */
using Core.Tracing.Enum;
using Module.Base.ViewModel.Module;
using Module.Repair.Model;
using Prism.Commands;
using Prism.Regions;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Project.Events;
using Service.Android;
using Service.Android.Connection;
using Service.Android.Rom.Model;
using System;
using Utilities.ThreadInvoke;

namespace Module.Repair.ViewModel.Guide
{
    public class AndroidConnectedViewModel : ModuleBase
    {
        private string androidSystemVersion;
        public string AndroidSystemVersion
        {
            get { return androidSystemVersion; }
            set { SetProperty(ref androidSystemVersion, value); }
        }

        /// <summary>
        /// Filled either by the worker-thread read or from the stored parameter. OnCommandNext does
        /// nothing while it is null, for example before the ADB read has finished.
        /// </summary>
        SamRomModel _samsungRomModel;

        public AndroidConnectedViewModel()
        {
            CommandStart = new DelegateCommand(OnCommandNext);
        }

        public void OnCommandNext()
        {
            if (_samsungRomModel != null)
            {
                ((RepairModuleParameter)base.ModuleParameter).SamRomModel = _samsungRomModel;
                base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_BlankPage);
            }
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            base.ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            base.ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            base.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            var adbDevice = ((RepairModuleParameter)base.ModuleParameter).adbDevice;
            if (adbDevice != null)
            {
                IsLoading = true;
                FunctionInvoke.InvokeByThread(() =>
                  {
                      // The read runs off the UI thread, and the bound properties are only updated
                      // in the completion callback, which switches back to the main thread.
                      GetRomInfo getRom = new GetRomInfo(adbDevice.SerialNumber);
                      _samsungRomModel = getRom.GetSamsungRomModel();
                  }, "Get_MTP_RomInfo", (string errorEvent) =>
                  {

                  }, (bool result) =>
                  {
                      FunctionInvoke.InvokeByMainThread(() =>
                      {
                          IsLoading = false;
                          // If the read returned null no version is shown.
                          AndroidSystemVersion = _samsungRomModel != null ? _samsungRomModel.PDAVersion : null;
                      });
                  });
            }
            else if (((RepairModuleParameter)base.ModuleParameter).usbDevice != null)
            {
                // This branch reads PDAVersion directly, so it relies on SamRomModel having been
                // stored together with usbDevice, as RepairHomeViewModel does after a successful
                // MTP read.
                _samsungRomModel = ((RepairModuleParameter)base.ModuleParameter).SamRomModel;
                AndroidSystemVersion = _samsungRomModel.PDAVersion;
            }
            else
            {
                OnGoBackEvent();
            }
            // Reset on each visit so that the next Samsung disconnect can trigger one return to
            // the welcome view.
            jumpBack = false;
            AndroidConnect.Instance.UsbDeviceDisconnectedEvent += Instance_UsbDeviceDisconnectedEvent;
        }

        bool jumpBack = false;
        private void Instance_UsbDeviceDisconnectedEvent(UsbDevice obj)
        {
            // Brand is compared without regard to case through ToUpper, and jumpBack stops
            // repeated disconnect events from navigating more than once.
            if (!string.IsNullOrEmpty(obj.Brand) && obj.Brand.ToUpper() == "SAMSUNG" && !jumpBack)
            {
                jumpBack = true;
                OnGoBackEvent();
            }
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            AndroidConnect.Instance.UsbDeviceDisconnectedEvent -= Instance_UsbDeviceDisconnectedEvent;
        }

        public override void OnGoBackEvent()
        {
            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Welcome_View);
        }

        private bool isLoading;

        public bool IsLoading
        {
            get { return isLoading; }
            set { SetProperty(ref isLoading, value); }
        }

        public DelegateCommand CommandStart { get; }
    }
}
