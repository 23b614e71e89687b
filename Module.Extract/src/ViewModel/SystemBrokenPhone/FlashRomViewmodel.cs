/*
 * Runs the ROM flash for a broken phone and turns the flash service's step reports into one
 * progress percentage. Entering the page subscribes to the service's progress and completion
 * events and to device disconnects, prepares the service and the UI, and then extracts and flashes
 * the ROM from phoneParameter.romPath on a named background thread. Leaving the page removes those
 * handlers again, so the two navigation methods must stay paired. Completion, disconnect and
 * thread failure can each navigate away. _alreayJump records that a completion or failure
 * navigation already happened, so a later disconnect does not navigate again.
 */
#region using

using Core.Samsung.Interface;
using Core.Samsung.Model;
using Core.Tracing.Enum;
using Module.Base.Enums;
using Module.Base.Model;
using Module.Base.Model.Parameter;
using Module.Base.View.Animation;
using Module.Base.ViewModel.Transmisstion;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Enums;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Events;
using Project.Events.FunctionButton;
using Service.Android.Connection;
using System;
using Utilities;
using Utilities.ThreadInvoke;
using Utilities.Extensions;
using Module.Extract.Model;
using Project.AndroidData.Connect;
using System.Reflection;
using System.Security.Cryptography;

#endregion

namespace Module.Extract.ViewModel.SystemBrokenPhone
{
    public class FlashRomViewmodel : TransmissionBaseViewModel
    {
        
        private IEventAggregator _iEvent;
        private IFlashRomService _flashRomService;
        /// <summary>
        /// Set once this page has navigated to the complete or failure view; InitUI clears it on
        /// each entry.
        /// </summary>
        private bool _alreayJump = false;
        public FlashRomViewmodel(IEventAggregator iEvent,IFlashRomService flashRomService)
        {
            this._iEvent = iEvent;
            this._flashRomService = flashRomService;
        }

        private void Instance_DeviceDisconnectedEvent(AdbDevice obj)
        {
            // The tip is shown for every disconnect, whatever the progress.
            OpenConfirmationWindow(GetResourceValue("Samsung_Usb_Disconnect_Tip"),ConfirmWindowButtonType.YesOnly);

            // Only a disconnect strictly between 60 and 98 percent counts as a failure. At 75 the
            // service is stopped and the failure view opens; at 50 or 99 only the tip appears.
            if (TransmissionProgress > 60 && TransmissionProgress < 98 && !_alreayJump)
            {
                ModuleParameter.IsTransferSuccess = false;
                _flashRomService.Stop();
                RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Tranfer_Failed_View);
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            _iEvent.GetEvent<FlashEvent>().Subscribe(OnFlashMsg);
            // Init is called before the handlers below are attached and before the flash thread
            // starts.
            _flashRomService.Init();
            AndroidConnect.Instance.DeviceDisconnectedEvent += Instance_DeviceDisconnectedEvent;
            InitUI();
            _flashRomService.ProgressEvent += _flashRomService_ProgressEvent;
            _flashRomService.CompleteEvent += _flashRomService_CompleteEvent;

            // The flash runs off the UI thread. If StartTransfer throws, the error callback marks
            // the transfer failed, sets the jump flag and opens the failure view.
            FunctionInvoke.InvokeByThread(()=>
            {
                StartTransfer();
            }, 
            "Flash_Rom_Thread",
            (error) => {
                ModuleParameter.IsTransferSuccess = false;
                _alreayJump = true;
                RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Tranfer_Failed_View);
            });
        }

        private void InitUI()
        {
            TransmissionTitle = GetResourceValue("Repair_Flash_Rom_Title");
            TransmissionTip = GetResourceValue("Repair_Flash_Rom_Description");
            TransmissionProgressTip = GetResourceValue("Repair_Flash_Rom_Progress").Format(0);
            TransmissionWarning = GetResourceValue("Pepair_Flash_Rom_Warning");
            // Home and back are disabled so the user cannot leave the page while the device is
            // being flashed.
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = false;
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = false;
            TransmissionAnimation = new AnimationRepairSystemView();
            _alreayJump=false;
        }

        private void _flashRomService_CompleteEvent(bool obj)
        {
            // Completion reports that arrive while progress is still at or below 60, before the
            // flash stage has moved the bar, are ignored without stopping the service.
            if (TransmissionProgress <= 60)
                return;
            // This value becomes IsTransferSuccess, which the complete page reads to choose
            // between its success and failure texts.
            ModuleParameter.IsTransferSuccess = obj;
            _flashRomService.Stop();
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_BrokenPhone_Flash_Complete);
            _alreayJump=true;
        }

        private void _flashRomService_ProgressEvent(FlashStep step,double arg2, double arg3)
        {
            // Each step owns a fixed band of the bar: soft extraction 0 to 20, user data 20 to 40,
            // memory wait 40 to 60, and the flash itself 60 to 100. Any other step value leaves
            // the bar unchanged.
            switch (step)
            {
                case FlashStep.ExtractingSoft:
                    // Soft extraction progress is applied only once the current value is above
                    // zero. The first such report also ends the waiting animation started in
                    // StartTransfer.
                    if (arg3 > 0)
                    {
                        UpdateProgress(0, 0.2, arg2, arg3);
                        IsWaittingAnimation = false;
                    }
                                        
                    break;
                case FlashStep.ExtractingUserData:
                    UpdateProgress(20, 0.2, arg2, arg3);
                    break;
                case FlashStep.WaitingMemoryDone:
                    UpdateProgress(40, 0.2, arg2, arg3);
                    break;
                case FlashStep.StartFlash:
                    UpdateProgress(60, 0.4, arg2, arg3);
                    break;
            }
        }

        private void UpdateProgress(int step, double rate, double arg2, double arg3)
        {
            // A zero total would divide by zero, so such reports are skipped and the previous
            // value stays.
            if (arg2 == 0)
            {
                return;
            }
            // Maps arg3 out of arg2 into the step's band. For StartFlash with arg2 200 and arg3
            // 50: 60 + 50 × 100 / 200 × 0.4 = 70.
            TransmissionProgress = step + arg3 * 100 / arg2 * rate;
            // The tip shows the value with two decimals, for example 70.00.
            TransmissionProgressTip = GetResourceValue("Repair_Flash_Rom_Progress").Format(TransmissionProgress.ToString("0.00"));
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Instance_DeviceDisconnectedEvent;
            _iEvent.GetEvent<FlashEvent>().Unsubscribe(OnFlashMsg);
            _flashRomService.ProgressEvent -= _flashRomService_ProgressEvent;
            _flashRomService.CompleteEvent -= _flashRomService_CompleteEvent;
        }

        private void OnFlashMsg(FlashEventData args)
        {
        }
        public override void OnCommandStop()
        {
        }

        public override void StartTransfer()
        {
            // The waiting animation stays on until ExtractingSoft reports nonzero progress.
            IsWaittingAnimation = true;

            string softwarePath = (this.ModuleParameter as ExtractModuleParameter).phoneParameter.romPath;

            // ExtractRom's result is the path handed to StartFlash. Both calls are made on the
            // flash thread, so an exception from either reaches the thread's error callback.
            var romPath = _flashRomService.ExtractRom(softwarePath);

            _flashRomService.StartFlash(romPath, true, false);
            
        }
    }
}
