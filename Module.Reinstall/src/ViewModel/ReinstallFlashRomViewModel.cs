/*
 * Flashing page. On arrival it sets its wording by operation, locks the navigation bar, hooks the
 * flash service's progress and completion events, and starts extraction and flashing on a worker
 * thread. Progress events from four stages are mapped onto one 0 to 100 bar. The completion event
 * records the result and moves to the result page. Handlers are unhooked when the page is left, so
 * the service's events stop reaching a page that is no longer shown.
 */
using System;
using Prism.Events;
using Prism.Regions;
using Core.Samsung.Model;
using Core.Samsung.Interface;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Transmisstion;
using Project.Events;
using Prism.Ioc;
using Module.Reinstall.Model;
using Project.Enums.Control;
using Utilities.Extensions;
using Utilities.ThreadInvoke;

namespace Module.Reinstall.ViewModel
{
    public class ReinstallFlashRomViewModel : TransmissionBaseViewModel
    {
        private IEventAggregator _iEvent;
        private IFlashRomService _flashRomService;

        public ReinstallFlashRomViewModel(IEventAggregator iEvent, IFlashRomService flashRomService)
        {
            _iEvent = iEvent;
            _flashRomService = flashRomService;
        }

        #region Navigation event
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Turns off the IsHandleAdbConnect setting for this page; the home page sets it back
            // to true when it is shown.
            Utilities.Config.ConfigTool.Instance.IsHandleAdbConnect = false;
            InitUI();
            _iEvent.GetEvent<FlashEvent>().Subscribe(OnFlashMsg);
            _flashRomService.ProgressEvent += _flashRomService_ProgressEvent;
            _flashRomService.CompleteEvent += _flashRomService_CompleteEvent;

            // StartTransfer extracts the ROM and flashes it, which blocks, so it runs away from
            // the UI thread. An exception there is reported as a failed run.
            FunctionInvoke.InvokeByThread(() =>
            {
                StartTransfer();

            }, "Flash_Rom_Thread", error => { _flashRomService_CompleteEvent(false); });
        }

        private void InitUI()
        {
            if ((ModuleParameter as ReinstallModuleParameter).op == Operation.Reinstall)
            {
                TransmissionTitle = GetResourceValue("Reinstall_Process_Install_Tile");
                TransmissionTip = GetResourceValue("Reinstall_Process_Install_Description");
            }
            else
            {
                TransmissionTitle = GetResourceValue("Reinstall_Process_Upgrade_Title");
                TransmissionTip = GetResourceValue("Reinstall_Process_Upgrade_Description");
            }
            TransmissionProgressTip = GetResourceValue("Reinstall_Process_ProcessTitle").Format(0);
            TransmissionWarning = GetResourceValue("Pepair_Flash_Rom_Warning");
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = false;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = false;
        }

        private void _flashRomService_CompleteEvent(bool obj)
        {
            // A true result is accepted only if the bar reached 98, so at 97.5 the run is recorded
            // as failed whatever the service reports.
            if (TransmissionProgress < 98)
                ModuleParameter.IsTransferSuccess = false;
            else
                ModuleParameter.IsTransferSuccess = obj;
            ModuleParameter.SubmitAction(EventAction.UpgradeOsResult, TrackingLableType.Type4, ModuleParameter.IsTransferSuccess ? "Successfully" : "Failure");
            RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW, NavigationName.ReinstallFlashRomCompleteView);
        }



        private void _flashRomService_ProgressEvent(FlashStep step, double arg2, double arg3)
        {
            // Stages fill fixed bands, each scaled by its rate: INIT 0 to 20, PIT 20 to 40,
            // DOWNLOAD 40 to 60 and FLASH 60 to 100. INIT is ignored until its done amount is
            // above zero, and its first such event clears the waiting animation. Any other step
            // leaves the bar unchanged.
            switch (step)
            {
                case FlashStep.UPGRADE_INIT:
                    if (arg3 > 0)
                    {
                        UpdateProgress(0, 0.2, arg2, arg3);
                        IsWaittingAnimation = false;
                    }
                    break;
                case FlashStep.UPGRADE_PIT:
                    UpdateProgress(20, 0.2, arg2, arg3);
                    break;
                case FlashStep.UPGRADE_DOWNLOAD:
                    UpdateProgress(40, 0.2, arg2, arg3);
                    break;
                case FlashStep.UPGRADE_FLASH:
                    UpdateProgress(60, 0.4, arg2, arg3);
                    break;
            }
        }

        private void UpdateProgress(int step, double rate, double arg2, double arg3)
        {
            // arg2 is the total and arg3 the amount done. A zero total is skipped so the division
            // cannot yield infinity or NaN. For FLASH with total 200 and done 50: 60 + 50 * 100 /
            // 200 * 0.4 = 70.
            if (arg2 == 0)
                return;
            TransmissionProgress = step + arg3 * 100 / arg2 * rate;
            TransmissionProgressTip = GetResourceValue("Reinstall_Process_ProcessTitle").Format(TransmissionProgress.ToString("0.00"));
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
        #endregion

        public override void OnCommandStop()
        {
        }

        public override void StartTransfer()
        {
            IsWaittingAnimation = true;
            var localRomPath = (ModuleParameter as ReinstallModuleParameter).romPath;

            // Extraction blocks this worker thread and runs under the waiting animation, and
            // flashing then starts on the extracted path.
            string romPath = _flashRomService.ExtractRom(localRomPath);

            IsWaittingAnimation = false;

            _iEvent.GetEvent<FlashEvent>().Subscribe(OnFlashMsg);
            _flashRomService.StartFlash(romPath, false, false);
        }
    }
}
