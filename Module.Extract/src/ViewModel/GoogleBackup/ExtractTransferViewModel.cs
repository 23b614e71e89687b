/*
 * Runs a Google backup transfer to an Android device or to the PC and reports its progress. On
 * navigation it disables the function buttons, casts the module parameter and calls StartTransfer.
 * StartTransfer resets the progress display, subscribes to the injected IGoogle's progress and
 * completion events, and starts the transfer that matches transferType. The completion handler
 * detaches both handlers and stores the outcome in IsTransferSuccess. It then moves to the Google
 * copy result page, where CompleteViewModel reads that outcome.
 */
using Module.Base.Enums;
using Module.Base.ViewModel.Transmisstion;
using Module.Extract.Model;
using Module.Extract.Service;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Enums.Data;
using Project.Events;
using Project.Events.FunctionButton;
using Service.Android.Device;
using Service.Export.ExportService;
using Service.Export.ExportService.Android;
using Service.Google;
using Utilities;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.ThreadOperation;
using Microsoft.Win32;
using Module.Extract.Enums;
using Module.Extract.View;
using Module.Base.Model.Parameter;
using Core.Tracing.Enum;


namespace Module.Extract.ViewModel.GoogleBackup
{
    public class ExtractTransferViewModel : TransmissionBaseViewModel
    {

        /// <summary>
        /// Injected through the constructor; its events are attached for each transfer and detached
        /// on completion.
        /// </summary>
        private readonly IGoogle _goolgeRetore;

        private ExtractModuleParameter extract;


        public ExtractTransferViewModel(IGoogle goolgeRetore)
        {
            _goolgeRetore = goolgeRetore;
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            //是否支持撤销
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(false);
            // Must precede StartTransfer, which reads extract throughout.
            extract = (ExtractModuleParameter)ModuleParameter;
            this.StartTransfer();
        }


        public override void OnCommandStop()
        {
        }

        public override void StartTransfer()
        {
            //传输 UI 界面初始化
            TransmissionProgress = 0;
            TransmissionProgressTip = StringExtension.Format(this.GetResourceValue("Extract_Transfer_Proresstip"), 0);
            IsWaittingAnimation = false;
            // True only for the SocialTakeout extract type, and used only by the Android transfer.
            bool isTakeOut = false;
            if (extract.googleParameter.extractType == global::Service.Google.Enums.ExtractDataType.SocialTakeout)
                isTakeOut = true;

            TransmissionTitle = this.GetResourceValue("Extract_Transfer_Title");
            TransmissionTip = this.GetResourceValue("Extract_Transfer_Tip");
            TransmissionWarning = this.GetResourceValue("Extract_Transfer_Note");

            // The handlers are subscribed before the transfer call, so progress or completion
            // raised during that call is not missed.
            _goolgeRetore.ProgressValueEvent += _goolgeRetore_ProgressValueEvent1;
            _goolgeRetore.CompleteEvent += _goolgeRetore_CompleteEvent;

            // Android transfers target the current device by IP and serial, passing the backup
            // path, or null when no backup is selected. PC transfers pass the extract type and
            // social detail model instead. Any other transfer type starts nothing, so neither
            // event fires.
            switch (extract.googleParameter.transferType)
            {
                case TransferType.Android:
                    _goolgeRetore.TransferDataToAndroid(
                        extract._currentDevice.IP,
                        extract._currentDevice.SerialNumber,
                        extract.googleParameter.TransferData,
                        isTakeOut,
                        extract.googleParameter.CurrentGoogleBackup?.BackupPath);
                    break;
                case TransferType.PC:
                    _goolgeRetore.TransferFileToPC(
                        extract.googleParameter.extractType,
                        extract.googleParameter.TransferData,
                        extract.googleParameter.socialDetailModel
                        );
                    break;
            }

        }

        /// <summary>
        /// 恢复进度
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="progress"></param>
        private void _goolgeRetore_ProgressValueEvent1(string msg, double progress)
        {
            TransmissionProgress = progress;
            // The progress value is shown with two decimals; for example, 37.5 becomes 37.50.
            TransmissionProgressTip = StringExtension.Format(this.GetResourceValue("Extract_Transfer_Proresstip"), progress.ToString("f2"));
        }

        /// <summary>
        /// When WhatsApp data was sent to an Android device, the install dialog opens before the
        /// page changes. The handlers are then removed, so a later StartTransfer on this instance
        /// does not attach a second copy to the same IGoogle.
        /// </summary>
        private void _goolgeRetore_CompleteEvent(bool msg)
        {
            if (extract.googleParameter.TransferData.ContainsKey(DataCategory.WhatsApp) && extract.googleParameter.transferType == TransferType.Android)
            {
                this.OpenDialogWindow(DialogWindowName.WhatsAppRestoreInstall, "", true);
            }
            _goolgeRetore.ProgressValueEvent -= _goolgeRetore_ProgressValueEvent1;
            _goolgeRetore.CompleteEvent -= _goolgeRetore_CompleteEvent;

            // CompleteViewModel reads this flag to choose its captions and button actions.
            extract.IsTransferSuccess = msg;
            RequestNavigate("Extract_SwitchFunction", NavigationName.SwitchFunctionGoogleCopyResult);

        }
    }
}
