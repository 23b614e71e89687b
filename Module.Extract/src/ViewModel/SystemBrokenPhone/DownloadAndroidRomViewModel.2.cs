/*
 * Downloads the Samsung ROM matching the phone in
 * ExtractModuleParameter.phoneParameter.SamRomModel, shows its progress, then opens the
 * download-complete page. OnNavigatedTo hands StartTransfer to FunctionInvoke.InvokeByThread.
 * StartTransfer calls DownloadRom, which attaches the progress and error handlers only for the
 * length of one blocking StartDownload call, and retries once when the file fails the completeness
 * check. The flags _isCancel, _romGetError and _isDownloading are shared between that work and the
 * Stop and back actions: a cancel suppresses the move to the complete page, and an error flag
 * turns the reported result into failure.
 */
using Core.Samsung.Enums;
using Core.Samsung.Interface;
using Core.Samsung.Model;
using Module.Base.Model;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.View.Animation;
using Module.Base.ViewModel.Transmisstion;
using Module.Extract.Model;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using System;
using System.Diagnostics;
using System.IO;
using Utilities.AppTool;
using Utilities.Exceptions;
using Utilities.Extensions;
using Utilities.FileOperation;
using Utilities.ThreadInvoke;

namespace Module.Extract.ViewModel.SystemBrokenPhone
{
    /// <summary>
    /// 下载ROM页面
    /// </summary>
    public class DownloadAndroidRomViewModel : TransmissionBaseViewModel
    {
        private ISamsungService _samsungService;
        /// <summary>
        /// Set by the error event or by a missing or incomplete file; when true, the final
        /// IsTransferSuccess is false whatever result StartTransfer reports.
        /// </summary>
        private bool _romGetError;
        /// <summary>
        /// Set by a confirmed Stop or back. StartTransfer then ends after the current download, and
        /// the result callback neither records a result nor navigates.
        /// </summary>
        private bool _isCancel;
        /// <summary>
        /// True only while DownloadRom waits on StartDownload; it decides whether going back needs
        /// a confirmation.
        /// </summary>
        private bool _isDownloading = false;

        public DownloadAndroidRomViewModel(ISamsungService samsungService)
        {
            _samsungService = samsungService;
        }

        public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitUI();
            FunctionInvoke.InvokeByThread(() =>
            {
                StartTransfer();
            }, "Repair_Download_Rom", errorEvent =>
            {
                ModuleParameter.IsTransferSuccess = false;
            }, result =>
            {
                // A cancelled run has already called OnBack, so its result is dropped and no
                // navigation happens.
                if (_isCancel)
                {
                    return;
                }

                ModuleParameter.IsTransferSuccess = result;
                // For example, a result of true combined with _romGetError true gives
                // IsTransferSuccess false.
                if (_romGetError)
                {
                    ModuleParameter.IsTransferSuccess = !_romGetError;
                }

                // Navigation to the complete page is routed through InvokeByMainThread rather than
                // called directly from the callback.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    RequestNavigate("Extract_SwitchFunction", NavigationName.ExtractPhoneDownloadAndroidDeviceRomComplete);
                });
            });
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            // With no download running, back leaves at once. During a download the user must
            // confirm, and declining keeps the download going.
            if (!_isDownloading)
            {
                OnBack();
                return;
            }

            if (OpenConfirmationWindow(GetResourceValue("Reinstall_RomList_BackConfirm_When_Downloading"), ConfirmWindowButtonType.ContinueCancel))
            {
                // The flag is set before Stop, so when StartDownload returns, StartTransfer sees
                // the cancel and the result callback skips navigation.
                _isCancel = true;
                _samsungService?.Stop();
                _isDownloading = false;
                OnBack();
            }
        }

        private void InitUI()
        {
            TransmissionAnimation = new AnimationDownloadFirmwareView();
            TransmissionTitle = GetResourceValue("Repair_Download_Rom_Title");
            TransmissionTip = GetResourceValue("Repair_Download_Rom_Description");
            TransmissionProgressTip = GetResourceValue("Repair_Download_Rom_Progress").Format(0);
            TransmissionWarning = GetResourceValue("Pepair_Download_Rom_Warning");
            // Back and home are hidden or disabled for the length of the download.
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = false;
        }

        public override void StartTransfer()
        {
            // Reset clears flags left from a previous run, so a new run starts at 0 percent with
            // no cancel or error recorded.
            Reset();
            string romDirectory = Path.Combine(ApplicationTool.GetFirmwarePath(), "Repair", "SamsungROM");
            // DownloadRom returns only when StartDownload does, so the checks below run after the
            // download finished, failed or was stopped.
            string romPath = DownloadRom(romDirectory);
            if (_isCancel)
            {
                _romGetError = true;
                if(ModuleParameter is ExtractModuleParameter eModel)
                {
                    eModel.SubmitAction(Core.Tracing.Enum.EventAction.Transmit, Module.Base.Model.Parameter.TrackingLableType.FlashIteam, eModel.SelectedTypeString, "Stop");
                }
                return;
            }
            // File.Exists returns false for a null or empty path, so a download that returned no
            // path also lands here.
            if (!File.Exists(romPath))
            {
                _romGetError = true;
                if (ModuleParameter is ExtractModuleParameter eModel)
                {
                    eModel.SubmitAction(Core.Tracing.Enum.EventAction.Transmit, Module.Base.Model.Parameter.TrackingLableType.FlashIteam, eModel.SelectedTypeString, "Failure");
                }
            }
            else if (TransmissionProgress < 99 && !_samsungService.CheckRomCompleteness(romPath))//下载失败重试
            {
                // This branch runs only while progress is below 99; because && short-circuits, a
                // run that reached, say, 99.5 counts as complete without calling
                // CheckRomCompleteness.
                if (ModuleParameter is ExtractModuleParameter eModel)
                {
                    eModel.SubmitAction(Core.Tracing.Enum.EventAction.Transmit, Module.Base.Model.Parameter.TrackingLableType.FlashIteam, eModel.SelectedTypeString, "Partial Success");
                }
                FileInfo fileInfo = new FileInfo(romPath);
                // The whole folder holding the file is deleted, not only the file, before a single
                // retry into the same directory.
                DirectoryTool.DeleteFolder(fileInfo.DirectoryName);
                romPath = DownloadRom(romDirectory);
                if (_isCancel)
                {
                    _romGetError = true;
                    return;
                }
                if (!File.Exists(romPath) || (TransmissionProgress < 99 && !_samsungService.CheckRomCompleteness(romPath)))
                {
                    _romGetError = true;
                    return;
                }
            }

            (ModuleParameter as ExtractModuleParameter).phoneParameter.romPath = romPath;
            if (ModuleParameter is ExtractModuleParameter eModel2)
            {
                // Reached when the file exists and either passed the completeness check or skipped
                // it at 99 or more.
                eModel2.SubmitAction(Core.Tracing.Enum.EventAction.Transmit, Module.Base.Model.Parameter.TrackingLableType.FlashIteam, eModel2.SelectedTypeString, "Successfully");
            }
        }

        /// <summary>
        /// Handlers are attached for each call and removed afterwards, so the two calls from
        /// StartTransfer never stack subscriptions. The argument is the target directory built by
        /// StartTransfer, and the return value is whatever path StartDownload gives back.
        /// </summary>
        private string DownloadRom(string romPath)
        {
            _samsungService.ProgressEvent += _samsungService_ProgressEvent;
            _samsungService.ErrorEvent += _samsungService_ErrorEvent;
            RomInfo romInfo = new RomInfo();
            romInfo.PDA = (ModuleParameter as ExtractModuleParameter).phoneParameter.SamRomModel.PDAVersion;
            string romPak = null;
            _isDownloading = true;
            // With a CSC version known, a full RomInfo marked CurrentRom is sent; otherwise only
            // the PDA string overload is used.
            if ((ModuleParameter as ExtractModuleParameter).phoneParameter.SamRomModel.CSCVersion != null)
            {
                romInfo.CSC = (ModuleParameter as ExtractModuleParameter).phoneParameter.SamRomModel.CSCVersion;
                romInfo.ModemCP = (ModuleParameter as ExtractModuleParameter).phoneParameter.SamRomModel.MODEMVersion;
                romInfo.Region = (ModuleParameter as ExtractModuleParameter).phoneParameter.SamRomModel.Region;
                romInfo.Model = (ModuleParameter as ExtractModuleParameter).phoneParameter.SamRomModel.Model;
                romInfo.CurrentRom = true;
                romPak = _samsungService.StartDownload(romInfo, romPath);
            }
            else
            {
                romPak = _samsungService.StartDownload(romInfo.PDA, romPath);
            }

            _isDownloading = false;
            _samsungService.ProgressEvent -= _samsungService_ProgressEvent;
            _samsungService.ErrorEvent -= _samsungService_ErrorEvent;
            return romPak;
        }

        private void Reset()
        {
            IsShowStopButton = true;
            _isCancel = false;
            // The waiting animation stays on until the first progress event turns it off.
            IsWaittingAnimation = true;
            _romGetError = false;
            TransmissionProgress = 0;
            TransmissionProgressTip = GetResourceValue("Repair_Download_Rom_Progress").Format(TransmissionProgress.ToString("0.00"));
        }

        private void _samsungService_ErrorEvent(RomGetError obj)
        {
            // Every error code logs a warning and marks the run failed; only GetVersionFail also
            // shows a prompt with an OK button.
            Trace.TraceWarning($"Get rom error:{obj}");
            _romGetError = true;
            if (obj == RomGetError.GetVersionFail)
            {
                OpenConfirmationWindow(GetResourceValue("Repair_Flash_Input_PDA"), ConfirmWindowButtonType.OK);
            }
        }

        private void _samsungService_ProgressEvent(PrepareRomStep step, long arg1, long arg2)
        {
            IsWaittingAnimation = false;
            // The download step maps to 0–90 and any other step to 90–100. For example, 450 of
            // 1000 while downloading gives 40.5, and 5 of 10 in a later step gives 95. An arg2 of
            // 0 makes the double division yield Infinity or NaN instead of throwing.
            TransmissionProgress = step == PrepareRomStep.DownLoadFile ? (arg1 * 90.0 / arg2) : (90 + arg1 * 10.0 / arg2);
            TransmissionProgressTip = GetResourceValue("Repair_Download_Rom_Progress").Format(TransmissionProgress.ToString("0.00"));
        }

        public override void OnCommandStop()
        {
            // Declining the confirmation leaves the download running.
            if (!OpenConfirmationWindow(GetResourceValue("Repair_Download_Cancel"), ConfirmWindowButtonType.ContinueCancel))
            {
                return;
            }

            // Confirming stops the service and detaches the handlers at once, so no further
            // progress or error updates reach this page after OnBack.
            _isCancel = true;
            if (_samsungService != null)
            {
                _samsungService.Stop();
                _samsungService.ProgressEvent -= _samsungService_ProgressEvent;
                _samsungService.ErrorEvent -= _samsungService_ErrorEvent;
            }

            OnBack();
        }
    }
}
