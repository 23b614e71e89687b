/*
 * Transfers recovered WhatsApp data through the IGoogle service, either onto an Android device or
 * to the PC. StartTransfer sets the localized texts, attaches progress and completion handlers,
 * and starts the chosen transfer. The completion handler detaches both handlers, may open a
 * transfer prompt, records the result and navigates to the function-switch page. OnNavigatedTo
 * reloads the parameter and starts a transfer itself, while OnCommandStop has no body, so the stop
 * command does nothing here.
 */
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Transmisstion;
using Module.Recover.Model;
using Project.Enums.Control;
using Service.Google;
using Service.Google.Enums;
using System.Collections.Generic;
using System.Linq;
using Utilities.Extensions;

namespace Module.Recover.ViewModel.Transmission
{
    public class WhatsAppTransferViewModel : TransmissionBaseViewModel
    {
        private readonly IGoogle _goolgeRetore;
        private RecoverModuleParameter _recoverParameter;

        public WhatsAppTransferViewModel(ModuleParameterBase Parameter)
            : base(Parameter)
        {
            _goolgeRetore = CommonServiceLocator.ServiceLocator.Current.GetInstance<IGoogle>();
            _recoverParameter = (RecoverModuleParameter)Parameter;
        }

        public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Reloaded from ModuleParameter after base navigation handling, replacing the value
            // cast in the constructor.
            _recoverParameter = (RecoverModuleParameter)ModuleParameter;
            StartTransfer();
        }

        public override void OnCommandStop()
        {
        }

        public override void StartTransfer()
        {
            // Passed as the decompression flag of TransferDataToAndroid and is false on every
            // call.
            bool needDecompresso = false;
            IsWaittingAnimation = false;
            TransmissionTitle = base.GetResourceValue("Extract_Transfer_Title");
            TransmissionTip = base.GetResourceValue("Extract_Transfer_Tip");
            TransmissionWarning = base.GetResourceValue("Extract_Transfer_Note");
            _goolgeRetore.ProgressValueEvent += _goolgeRetore_ProgressValueEvent1;
            _goolgeRetore.CompleteEvent += _goolgeRetore_CompleteEvent;
            if (_recoverParameter.IsToDevice)
            {
                _goolgeRetore.TransferDataToAndroid(_recoverParameter.whatsAppRecoveryParameter._currentDevice.IP, _recoverParameter.whatsAppRecoveryParameter._currentDevice.SerialNumber,
                   _recoverParameter.whatsAppRecoveryParameter.TransferData, needDecompresso, _recoverParameter.whatsAppRecoveryParameter.BackupPath, false);
            }
            else
            {
                _goolgeRetore.TransferFileToPC(ExtractDataType.WhatsApp, _recoverParameter.whatsAppRecoveryParameter.TransferData, _recoverParameter.whatsAppRecoveryParameter.socialDetailModel);
            }

        }

        private void _goolgeRetore_ProgressValueEvent1(string msg, double progress)
        {
            TransmissionProgress = progress;
            TransmissionProgressTip = base.GetResourceValue("Extract_Transfer_Proresstip").Format(progress.ToString("f2"));

        }

        private void _goolgeRetore_CompleteEvent(bool msg)
        {

            // The data page puts the WhatsApp attachments (photos, audio, video, documents) under the Photo key.
            List<object> source = _recoverParameter.whatsAppRecoveryParameter.TransferData.Where((KeyValuePair<Project.Enums.Data.DataCategory, List<object>> j) => j.Key == Project.Enums.Data.DataCategory.Photo).First().Value;
            // The Photo entry is located with First, so TransferData must contain one or this
            // handler throws before it detaches or navigates. The prompt window opens only after a
            // successful transfer to a device that included attachments.
            if (msg == true && _recoverParameter.IsToDevice == true && source.Count > 0)
            {
                OpenDialogWindow(DialogWindowName.TRANSFER_PROMPT_WINDOW, "", true);
            }
            // The handlers stay attached from StartTransfer until completion arrives here.
            _goolgeRetore.ProgressValueEvent -= _goolgeRetore_ProgressValueEvent1;
            _goolgeRetore.CompleteEvent -= _goolgeRetore_CompleteEvent;

            _recoverParameter.IsTransferSuccess = msg;
            // 跳转至完成页面
            AddNavigateParameter(NavigationParameter.PREVIOUS_DATA, _recoverParameter);
            RequestNavigate("Recover_SwitchFunction", NavigationName.MAIN_WINDOW_CONTENT_REGION);
        }


    }
}
