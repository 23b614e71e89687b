/*
 * Downloads the Samsung ROM chosen earlier in the repair flow and reports its progress.
 * OnNavigatedTo runs StartTransfer through FunctionInvoke.InvokeByThread. When that finishes, the
 * outcome is taken from _romGetError, stored in ModuleParameter.IsTransferSuccess, and the page
 * moves on to the download-complete page. The shared ISamsungService drives the download, and its
 * progress and error events are attached only for the span of each DownloadRom call. The flags
 * _isCancel and _isDownloading are shared between the worker and the UI commands; cancelling
 * through stop or back suppresses the navigation to the completion page.
 */
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.View.Animation;
using Module.Base.ViewModel.Transmisstion;
using Module.Repair.Model;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Core.Samsung.Interface;
using Service.Android;
using System.IO;
using Utilities;
using Utilities.AppTool;
using Utilities.ThreadInvoke;
using Service.Android.Rom.Model;
using Core.Samsung.Model;
using Core.Samsung.Enums;
using System.Diagnostics;
using Utilities.Extensions;
using Prism.Regions;
namespace Module.Repair.ViewModel
{
    public class DownloadAndroidRomViewModel : TransmissionBaseViewModel
    {
        private ISamsungService _samsungService;
        /// <summary>
        /// Set by the error event or by a missing file, and read at completion to decide success.
        /// </summary>
        private bool _romGetError = false;
        /// <summary>
        /// Once set, the completion callback returns early and no outcome is recorded or navigated
        /// to.
        /// </summary>
        private bool _isCancel;
        /// <summary>
        /// True only while a StartDownload call is running; back asks for confirmation only then.
        /// </summary>
        private bool _isDownloading;
        public DownloadAndroidRomViewModel(ISamsungService samsungService)
        {
            _samsungService = samsungService;
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            InitUI();

            FunctionInvoke.InvokeByThread(() =>
            {
                StartTransfer();
            }, "Repair_Download_Rom", (errorEvent) => {
                ModuleParameter.IsTransferSuccess = false;
            },(result)=> {

                if (_isCancel)
                {
                    return;
                }

                // The callback's own result is replaced, so success means only that no ROM error
                // was flagged.
                result = !_romGetError;

                this.ModuleParameter.SubmitAction(EventAction.DidActionSuccessfulOrFail, TrackingLableType.Custom, result?"Successfully":"Failure");

                ModuleParameter.IsTransferSuccess = result;

                if (_romGetError)
                {
                    ModuleParameter.IsTransferSuccess = !_romGetError;
                }

                // Navigation is marshalled to the main thread because this callback follows the
                // threaded work.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    this.RequestNavigate(RegionNames.Repair_MainView, NavigationName.Repair_Download_Android_Rom_Complete);
                });
            });
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            // Before or after the download, back leaves at once without a prompt.
            if (!_isDownloading)
            {
                this.OnBack("");
                return;
            }

            var result = OpenConfirmationWindow(GetResourceValue("Reinstall_RomList_BackConfirm_When_Downloading"), ConfirmWindowButtonType.YesNo);
            if (result)
            {
                // Cancel is set before Stop so that the completion callback sees it and skips its
                // navigation.
                _isCancel = true;
                _samsungService?.Stop();
                _isDownloading = false;
                this.OnBack("");
            }
        }

        private void InitUI()
        {
            this.TransmissionAnimation = new AnimationDownloadFirmwareView();
            this.TransmissionTitle = GetResourceValue("Repair_Download_Rom_Title");
            this.TransmissionTip = GetResourceValue("Repair_Download_Rom_Description");
            this.TransmissionProgressTip = StringExtension.Format(GetResourceValue("Repair_Download_Rom_Progress"),0);
            this.TransmissionWarning = GetResourceValue("Pepair_Download_Rom_Warning");
            this.IsWaittingAnimation = false;
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = false;
        }

        public override void StartTransfer()
        {
            Reset();
            // ROMs go under the application's firmware folder in Repair\SamsungROM; DownloadRom
            // receives this folder and returns the file it produced.
            string firmwarePath = Path.Combine(ApplicationTool.GetFirmwarePath(), "Repair", "SamsungROM");
            string romPath = DownloadRom(firmwarePath);

            // A cancelled download counts as an error, though the completion callback returns
            // early on cancel anyway.
            if (_isCancel)
            {
                _romGetError = true;
                return;
            }

            if (!File.Exists(romPath))
            {
                _romGetError = true;
                return;
            }

            // Progress near the end skips the completeness check. For example, the check-packet
            // step at 50 of 100 maps to 45, while the later step at 9 of 10 maps to 99.
            // CheckRomCompleteness runs only when progress is below 99.
            if (TransmissionProgress < 99)
            {
                if (!_samsungService.CheckRomCompleteness(romPath))
                {
                    // Everything in the ROM's folder is deleted before the retry, so a partial
                    // file cannot be reused. Only one retry is made, and the second download is
                    // only checked for existence.
                    _samsungService.Stop();

                    foreach (var file in new FileInfo(romPath).Directory.GetFiles())
                    {
                        file.Delete();
                    }

                    romPath = DownloadRom(firmwarePath);

                    if (_isCancel)
                    {
                        _romGetError = true;
                        return;
                    }

                    if (!File.Exists(romPath))
                    {
                        _romGetError = true;
                        return;
                    }
                }

                (this.ModuleParameter as RepairModuleParameter).romPath = romPath;
            }
            else
            {
                (this.ModuleParameter as RepairModuleParameter).romPath = romPath;
            }
        }

        /// <summary>
        /// The parameter is the target folder. With a CSC version the full RomInfo is used (CSC,
        /// modem, region, model and CurrentRom); otherwise only the PDA string is passed. The call
        /// blocks until the service returns a file path.
        /// </summary>
        private string DownloadRom(string romPath)
        {
            // Handlers are attached per call and removed afterwards, so repeated calls on the
            // shared service do not stack duplicate handlers.
            _samsungService.ProgressEvent += _samsungService_ProgressEvent;
            _samsungService.ErrorEvent += _samsungService_ErrorEvent;

            var romInfo = new RomInfo();
            romInfo.PDA = (this.ModuleParameter as RepairModuleParameter).SamRomModel.PDAVersion;

            string romFile = null;
            _isDownloading = true;
            if ((this.ModuleParameter as RepairModuleParameter).SamRomModel.CSCVersion != null)
            {
                romInfo.CSC = (this.ModuleParameter as RepairModuleParameter).SamRomModel.CSCVersion;
                romInfo.ModemCP = (this.ModuleParameter as RepairModuleParameter).SamRomModel.MODEMVersion;
                romInfo.Region = (this.ModuleParameter as RepairModuleParameter).SamRomModel.Region;
                romInfo.Model = (this.ModuleParameter as RepairModuleParameter).SamRomModel.Model;
                romInfo.CurrentRom = true;
                romFile = _samsungService.StartDownload(romInfo, romPath);
            }
            else
            {
                romFile = _samsungService.StartDownload(romInfo.PDA, romPath);
            }
            _isDownloading = false;

            _samsungService.ProgressEvent -= _samsungService_ProgressEvent;
            _samsungService.ErrorEvent -= _samsungService_ErrorEvent;
            return romFile;
        }

        /// <summary>
        /// Clears the flags and progress before each StartTransfer so a previous error or cancel
        /// does not carry over; the waiting animation shows until the first progress event.
        /// </summary>
        private void Reset()
        {
            IsShowStopButton = true;
            _isCancel = false;
            IsWaittingAnimation = true;
            _romGetError = false;
            TransmissionProgress = 0;
            TransmissionProgressTip = string.Format(GetResourceValue("Repair_Download_Rom_Progress"), TransmissionProgress.ToString("0.00"));
        }

        private void _samsungService_ErrorEvent(RomGetError obj)
        {
            Trace.TraceWarning($"Get rom error:{obj}");

            _romGetError = true;

            // Every error flags failure, but only EmptyPDA shows a message, which asks the user to
            // enter a PDA.
            if (obj != RomGetError.EmptyPDA)
            {
                return;
            }

            this.OpenConfirmationWindow(GetResourceValue("Repair_Flash_Input_PDA"), ConfirmWindowButtonType.OK);
        }

        private void _samsungService_ProgressEvent(PrepareRomStep step, long arg1, long arg2)
        {
            IsWaittingAnimation = false;
            // The check-packet step fills 0 to 90 percent and any other step fills 90 to 100; for
            // example, arg1 3 of arg2 4 in the check-packet step gives 67.5.
            TransmissionProgress = step == PrepareRomStep.CheckPacket ? (arg1 * 90.0 / arg2) : (90 + (arg1 * 10.0 / arg2));
            TransmissionProgressTip = string.Format(GetResourceValue("Repair_Download_Rom_Progress"), TransmissionProgress.ToString("0.00"));
        }

        public override void OnCommandStop()
        {
            var result = OpenConfirmationWindow(GetResourceValue("Repair_Download_Cancel"), ConfirmWindowButtonType.YesNo);

            if (!result)
            {
                return;
            }

            // The flag makes StartTransfer and the completion callback treat the run as cancelled,
            // and the handlers are dropped so no further progress reaches this page.
            _isCancel = true;
            if (_samsungService != null)
            {
                _samsungService.Stop();
                _samsungService.ProgressEvent -= _samsungService_ProgressEvent;
                _samsungService.ErrorEvent -= _samsungService_ErrorEvent;
            }
            this.ModuleParameter.SubmitAction(EventAction.DidActionSuccessfulOrFail, TrackingLableType.Custom,"Stop");
            this.OnBack("");
          
        }
    }
}
