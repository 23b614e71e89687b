/*
 * Runs the ROM flash screen. On navigation it resets the UI and its two flags, initialises the
 * flash service, subscribes to the service's progress and completion events, and starts ROM
 * extraction and flashing on a worker thread. Progress from the four flash stages is mapped onto
 * one 0–100 bar, and the bar's value decides how completion and device disconnects are handled.
 * Completion, a worker error, or a disconnect between 60 and 98 records the outcome in
 * ModuleParameter.IsTransferSuccess, stops the service and navigates to
 * Repair_Writting_To_Phone_ErrorView. Leaving the view removes the service and FlashEvent
 * subscriptions.
 */
using Core.Samsung.Interface;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Transmisstion;
using Module.Repair.Model;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Events;
using Service.Android.Connection;
using System;
using Utilities;
using Utilities.Extensions;
using Utilities.ThreadInvoke;

namespace Module.Repair.ViewModel
{
    public class FlashRomViewmodel : TransmissionBaseViewModel
    {
        IEventAggregator _iEvent;
        IFlashRomService _flashRomService;
        public FlashRomViewmodel(IEventAggregator iEvent, IFlashRomService flashRomService)
        {
            _iEvent = iEvent;
            _flashRomService = flashRomService;
            AndroidConnect.Instance.DeviceDisconnectedEvent += Instance_DeviceDisconnectedEvent;
        }

        /// <summary>
        /// _alreayJump is set once completion or a worker error has requested the result view, and
        /// _disconnectDialog limits the disconnect tip to one dialog per flash; InitUI clears both
        /// on every visit.
        /// </summary>
        private bool _alreayJump = false;
        private bool _disconnectDialog = false;
        private void Instance_DeviceDisconnectedEvent(Project.AndroidData.Connect.AdbDevice obj)
        {
            // Below 98 a disconnect shows the tip once; at 98 or above no dialog appears.
            if (base.TransmissionProgress<98 && !_disconnectDialog)
            {
                 _disconnectDialog = true;
                base.OpenConfirmationWindow(GetResourceValue("Samsung_Usb_Disconnect_Tip"));
            }
            // Only a disconnect inside the install stage (above 60 and below 98) aborts the flash;
            // earlier disconnects only show the tip.
            if (base.TransmissionProgress > 60 && base.TransmissionProgress < 98 && !_alreayJump)
            {
                base.ModuleParameter.IsTransferSuccess = false;
                _flashRomService.Stop();
                base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Writting_To_Phone_ErrorView);
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitUI();
            // The handlers are attached before the worker thread starts StartTransfer, so events
            // raised by the first stage reach them.
            _flashRomService.Init();
            _flashRomService.ProgressEvent += _flashRomService_ProgressEvent;
            _flashRomService.CompleteEvent += _flashRomService_CompleteEvent;
            // The flash runs off the UI thread; errors raised on that thread end the flash as failed
            // and route to the result view.
            FunctionInvoke.InvokeByThread(() => {
                StartTransfer();
            },"Flash_Rom_Thread",(string error) => {
                _alreayJump = true;
                base.ModuleParameter.IsTransferSuccess = false;
                _flashRomService.Stop();
                base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Writting_To_Phone_ErrorView);
            });
        }

        private void InitUI()
        {
            base.TransmissionTitle = GetResourceValue("Repair_Flash_Rom_Title");
            base.TransmissionTip = GetResourceValue("Repair_Flash_Rom_Description");
            base.TransmissionProgressTip = GetResourceValue("Repair_Flash_Rom_Progress").Format(0);
            base.TransmissionWarning = GetResourceValue("Pepair_Flash_Rom_Warning");
            base.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = false;
            base.ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            base.ModuleParameter.NavigationBarVM.IsBackButtonEnabled = false;
            base.TransmissionAnimation = new Base.View.Animation.AnimationRepairSystemView();
            _alreayJump = false;
            _disconnectDialog = false;
        }

        private void _flashRomService_CompleteEvent(bool obj)
        {
            // A success at or below 60 means the install stage never reported, so it is ignored;
            // a failure always ends the flash.
            if (base.TransmissionProgress <= 60 && obj)
            {
                return;
            }
            // Example: progress 99 with obj true records success, but progress 75 with obj true
            // still records failure because the bar never reached 98.
            if (base.TransmissionProgress < 98)
            {
                base.ModuleParameter.IsTransferSuccess = false;
            }
            else
            {
                base.ModuleParameter.IsTransferSuccess = obj;
            }
            // The tracking end event carries the recorded outcome, and both outcomes navigate to
            // the same view.
            base.ModuleParameter.SubmitAction(EventAction.Repair_Step_Writing_Bar_View, TrackingLableType.End, base.ModuleParameter.IsTransferSuccess ? "Successfully" : "Failure");
            _flashRomService.Stop();
            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Writting_To_Phone_ErrorView);
            _alreayJump = true;
        }

        private void _flashRomService_ProgressEvent(Core.Samsung.Model.FlashStep step, double arg2, double arg3)
        {
            // Wait, Download and Upload each fill 20 points starting at 0, 20 and 40, and Install
            // fills the last 40 from 60; any other step is ignored.
            double progressRate = 0.2;
            switch (step)
            {
                case Core.Samsung.Model.FlashStep.Wait:
                    // Wait reports nothing until arg3 is positive, and such an event also ends the
                    // waiting animation that StartTransfer switched on.
                    if (arg3 > 0)
                    {
                        UpdateProgress(0, progressRate, arg2, arg3);
                        base.IsWaittingAnimation = false;
                    }
                    break;
                case Core.Samsung.Model.FlashStep.Download:
                    UpdateProgress(20, progressRate, arg2, arg3);
                    break;
                case Core.Samsung.Model.FlashStep.Upload:
                    UpdateProgress(40, progressRate, arg2, arg3);
                    break;
                case Core.Samsung.Model.FlashStep.Install:
                    UpdateProgress(60, 0.4, arg2, arg3);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// arg3/arg2 is the stage's completed fraction, which is scaled to a percentage, multiplied
        /// by rate and added to the stage base. Example: Install with arg2 200 and arg3 50 gives 60
        /// + 50*100/200*0.4 = 70.
        /// </summary>
        private void UpdateProgress(int step, double rate, double arg2, double arg3)
        {
            // A zero total would divide by zero, which for doubles gives infinity or NaN on the
            // bar, so such events are skipped.
            if (arg2 == 0)
            {
                return;
            }
            base.TransmissionProgress = step + arg3 * 100 / arg2 * rate;
            base.TransmissionProgressTip = GetResourceValue("Repair_Flash_Rom_Progress").Format(base.TransmissionProgress.ToString("0.00"));
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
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
            base.IsWaittingAnimation = true;
            var option = base.ModuleParameter as RepairModuleParameter;
            string filePaht = option.romPath;

            // Runs on the worker thread started in OnNavigatedTo: the ROM is extracted first, and
            // StartFlash works from the folder that extraction returns.
            string workingFolder = _flashRomService.ExtractRom(filePaht);
            _iEvent.GetEvent<FlashEvent>().Subscribe(OnFlashMsg);
            _flashRomService.StartFlash(workingFolder, true, false);
        }
    }
}
