/*
 * Runs an Android data export for a quick or deep recovery and shows its progress. StartTransfer
 * picks a device-bound or PC-bound export service from the recover parameter, attaches progress
 * and finish handlers for the duration of StartExport, and detaches them when it returns. The
 * finish handler records the result in the module parameter and navigates to the function-switch
 * page of the module the flow came from, while OnCommandStop hands the export a confirmation
 * callback.
 */
using Module.Base.ViewModel.Transmisstion;
using Module.Recover.Model;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using System;
using Utilities.Extensions;
using Utilities.ThreadInvoke;

namespace Module.Recover.ViewModel.Transmission
{
    class DeviceTransmissionViewModel : TransmissionBaseViewModel
    {
        /// <summary>
        /// Same object as ModuleParameter, cast once in the constructor so the recover-specific
        /// fields are reachable.
        /// </summary>
        RecoverModuleParameter Parameter;
        /// <summary>
        /// Assigned only in StartTransfer and null until then, which is why OnCommandStop uses a
        /// null-conditional call.
        /// </summary>
        global::Service.Export.ExportService.ExportBase _export;

        public DeviceTransmissionViewModel(Base.Model.Parameter.ModuleParameterBase parameterBase) : base(parameterBase)
        {
            Parameter = (RecoverModuleParameter)ModuleParameter;

            IsShowStopButton = true;
            TransmissionTitle = base.GetResourceValue("SDCardRecvoer_Transmission_Title");
            TransmissionTip = base.GetResourceValue("SDCardRecvoer_Transmission_Tip");
        }

        public override void StartTransfer()
        {
            if (Parameter.IsToDevice == true)
            {
                _export = new global::Service.Export.ExportService.Android.ExportToDeviceService(
                        Parameter.DeviceRecoverParameter.DeviceNumber,
                        Parameter.DeviceRecoverParameter.SelectedData);
            }
            else
            {
                _export = new global::Service.Export.ExportService.Android.ExportToPCService(
                        Parameter.DeviceRecoverParameter.DeviceNumber,
                        Parameter.DeviceRecoverParameter.SelectedData);
            }

            _export.ExportItemNameEvent += _export_ExportItemNameEvent;
            _export.ExportProgressChangedEvent += _export_ExportProgressChangedEvent;
            _export.ExportFinishedEvent += _export_ExportFinishedEvent;
            _export.StartExport();

            // Handlers are detached as soon as StartExport returns, so events raised after that
            // point reach none of the methods below.
            _export.ExportItemNameEvent -= _export_ExportItemNameEvent;
            _export.ExportProgressChangedEvent -= _export_ExportProgressChangedEvent;
            _export.ExportFinishedEvent -= _export_ExportFinishedEvent;
        }

        private void _export_ExportItemNameEvent(string obj)
        {

        }

        private void _export_ExportProgressChangedEvent(double obj)
        {
            IsWaittingAnimation = false;
            TransmissionProgress = obj;
            // The percentage is formatted with two decimals and placed in the localized tip; for
            // example, 42.5 becomes "42.50".
            TransmissionProgressTip = base.GetResourceValue("SDCardRecvoer_Transmission_ProgressTip").Format(obj.ToString("f2"));
        }

        private void _export_ExportFinishedEvent(bool obj)
        {
            ModuleParameter.IsTransferSuccess = obj;

            // The parameter is registered before RequestNavigate so that it goes with the
            // navigation request.
            AddNavigateParameter(NavigationParameter.PREVIOUS_DATA, ModuleParameter);

            if (Parameter.IsFromExtractModule == true)
            {
                RequestNavigate("Extract_SwitchFunction", NavigationName.MAIN_WINDOW_CONTENT_REGION);
            }
            else
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.MAIN_WINDOW_CONTENT_REGION);
            }
        }

        public override void OnCommandStop()
        {
            // The callback asks the user to confirm stopping, stores the answer in
            // IsTransferSkiped and returns it to the export service. No callback is passed if no
            // export has been created yet.
            _export?.SkipThread(new Func<bool>(() =>
            {
                bool result = base.OpenConfirmationWindow(base.GetResourceValue("PromptWindow_Tranfering_Stop"), ConfirmWindowButtonType.YesNo);

                ModuleParameter.IsTransferSkiped = result;

                return result;
            }));

        }
    }
}
