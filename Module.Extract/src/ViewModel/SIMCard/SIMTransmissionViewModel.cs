/*
 * Exports the SIM data chosen on the display page to the PC and reports progress. On navigation it
 * casts the module parameter and runs StartTransfer on a worker thread. StartTransfer creates an
 * ExportToPCService for the current device's serial and sIMParameter.TransferData, hooks its name,
 * progress and finished events, and starts it. When the export finishes, the result is stored in
 * IsTransferSuccess and the SIM result page opens with the parameter attached.
 */
using Prism.Regions;
using Service.Export.ExportService;
using Module.Base.ViewModel.Transmisstion;
using Module.Extract.Model;
using Utilities;
using Module.Extract.Service;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Service.Export.ExportService.Android;
using Utilities.ThreadInvoke;
using Utilities.ThreadOperation;

namespace Module.Extract.ViewModel.SIMCard
{
    public class SIMTransmissionViewModel : TransmissionBaseViewModel
    {
        private ExtractModuleParameter _extractParameter;

        private ExportBase _export;

        
        public SIMTransmissionViewModel()
        {
            // The stop button is shown from the start, but OnCommandStop acts only once an export
            // exists.
            IsShowStopButton = true;
            TransmissionTitle = GetResourceValue("Extract_Transfer_Title");
            TransmissionTip = GetResourceValue("Extract_Transfer_Tip");
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            this._extractParameter = (ExtractModuleParameter)ModuleParameter;
            
            // StartTransfer, and so StartExport, runs on a worker thread named Extract_SIM_Data
            // rather than on the navigation call.
            FunctionInvoke.InvokeByThread(()=>
            {
                this.StartTransfer();
            },"Extract_SIM_Data");
        }

        public override void StartTransfer()
        {
            // Handlers are attached before StartExport, so no event it raises is missed.
            this._export = new ExportToPCService(_extractParameter._currentDevice.SerialNumber, _extractParameter.sIMParameter.TransferData);
            this._export.ExportItemNameEvent += _export_ExportItemNameEvent;
            this._export.ExportProgressChangedEvent += _export_ExportProgressChangedEvent;
            this._export.ExportFinishedEvent += _export_ExportFinishedEvent;
            this._export.StartExport();
        }

        private void _export_ExportItemNameEvent(string obj)
        {
            // Each exported item's name replaces the tip text.
            TransmissionTip = obj;
        }
        private void _export_ExportProgressChangedEvent(double obj)
        {
            TransmissionProgress = obj;
        }

        private void _export_ExportFinishedEvent(bool obj)
        {
            // SIMTransmissionCompleteViewModel reads this flag to choose its captions and tracking
            // labels.
            ModuleParameter.IsTransferSuccess = obj;
            AddNavigateParameter(NavigationParameter.Extract, ModuleParameter);
            RequestNavigate("Extract_SwitchFunction", NavigationName.SwitchFunctionSIMCopyResult);
        }

        public override void OnCommandStop()
        {
            // The null-conditional call makes Stop do nothing until StartTransfer has created the
            // export. Otherwise SkipThread receives a callback that opens a confirm/cancel prompt.
            _export?.SkipThread(() => OpenConfirmationWindow(GetResourceValue("PromptWindow_Tranfering_Stop"),
                ConfirmWindowButtonType.ConfirmCancel));
        }
    }
}
