/*
 * Drives the page shown after a recovery transfer ends, for the WhatsApp, quick, deep and SD card
 * modes. OnNavigatedTo casts the module parameter to RecoverModuleParameter, reports the page, and
 * picks the title, tip and button texts from the success, failure and total counts. It may also
 * open an Android permission dialog and submits a tracking event with an overall result. The two
 * button handlers and OnGoBackEvent branch on the same function type and counts. Each either opens
 * a results folder or navigates back to the matching selection or recovery page, and the button
 * handlers submit a tracking event with the button result. OnNavigatedFrom clears IsToDevice when
 * leaving.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;
using Core.Tracing.Enum;
using Module.Base.Model;
using Module.Base.Model.Parameter;
using Module.Base.Model.Parameter.Dialog.Permission;
using Module.Base.Utilities;
using Module.Base.ViewModel.Complete;
using Module.Recover.Enums;
using Module.Recover.Model;
using Project.Enums.Control;
using Project.Enums.Data;
using Service.Android.Device;
using Service.Export.ExportService;
using Utilities;
using Utilities.Extensions;
using Utilities.WPF.UI;
using Utilities.Win32;

namespace Module.Recover.ViewModel.Complete
{
    public class RecoverCompleteViewModel : CompletedBaseViewModel
    {
        /// <summary>
        /// Typed view of ModuleParameter, assigned only in OnNavigatedTo. Every other member reads
        /// it, so each depends on OnNavigatedTo having run first.
        /// </summary>
        RecoverModuleParameter Parameter;

        public RecoverCompleteViewModel()
            : base()
        {
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            // Reads Parameter, so it needs a prior OnNavigatedTo on this instance.
            Parameter.IsToDevice = false;
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // The explicit cast throws InvalidCastException if the module parameter is another
            // type. It must come before Commit and SetViewText, which both read Parameter.
            Parameter = (RecoverModuleParameter)ModuleParameter;
            Commit();
            SetViewText();

            if (Parameter.IsToDevice)
            {
                // When DeviceRecoverParameter is null, the null-conditional yields null and ??
                // turns it into false. So the permission dialog opens only for a device target
                // whose selected data includes WhatsApp attachments.
                if(Parameter.DeviceRecoverParameter?.SelectedData.ContainsKey(DataCategory.WhatsAppAttachment)??false)
                {
                    AddDialogWindowParameter(DialogWindowParameter.ImportData, new AndroidPermissionParameter()
                    {
                        deviceNumber = Parameter.DeviceRecoverParameter.DeviceNumber,
                        checkPermissionType = AndroidPermissionType.QuestUploadInfo
                    });

                    OpenDialogWindow(DialogWindowName.AndroidPermission);
                } 
            }
            // A skipped transfer is "Stop" regardless of counts. Otherwise zero successes is
            // "Failure", and successes reaching the total (or a total of zero) is "Successfully".
            // For example, 3 of 5 gives "Partial Success". 0 of 0 gives "Failure" because the
            // zero-success check comes first.
            string result;
            if (Parameter.IsTransferSkiped)
            {
                result = "Stop";
            }
            else
            {
                if (SuccessCount == 0)
                {
                    result = "Failure";
                }
                else
                {
                    result = (TotalCount == 0 || SuccessCount >= TotalCount ? "Successfully" : "Partial Success");
                }

            }

            // There is no default case, so any other FunctionType submits no tracking event. Quick
            // and deep share one event, sent under the Extract category when IsFromExtractModule
            // is set.
            switch (Parameter.FuntionType)
            {
                case FunctionType.WhatsApp:
                    ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.WhatsAppFinishRecovery, Parameter.IsToDevice ? "Device" : "PC", result);
                    break;
                case FunctionType.Quick:
                case FunctionType.Deep:
                    if (Parameter.IsFromExtractModule)
                    {
                        ModuleParameter.SubmitAction(EventCategory.Extract, EventAction.FinishEdit, TrackingLableType.FinishRecovery, GetTrackingOfSelectCategory(), Parameter.IsToDevice ? "Device" : "PC", result);
                    }
                    else
                    {
                        ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.FinishRecovery, GetTrackingOfSelectCategory(), Parameter.IsToDevice ? "Device" : "PC", result);
                    }


                    break;
                case FunctionType.SDCard:
                    // The label is "Standard Recovery" when isScanDeletedData is true, otherwise
                    // "Advanced Recovery"; the SD card target is always reported as "PC".
                    ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.SDCardFinishRecovery, Parameter.SDCardParameter.isScanDeletedData?"Standard Recovery":"Advanced Recovery", "PC", result);
                    break;
            }


            if (Parameter.IsFromExtractModule)
            {
                // Hands this module's go-back handler to the extract module's parameter object.
                Parameter.ExtractModuleParamwter.GoBackEvent = ModuleParameter.GoBackEvent;
            }
        }


        public override void OnCommandLeftButton()
        {

            // resultType stays "Check" on branches that open a folder without choosing another
            // value.
            string resultType = "Check";

            switch (Parameter.FuntionType)
            {
                case FunctionType.WhatsApp:

                    // With no failures, a device target records "Done" and goes back, while a PC
                    // target opens ExportBase.ExportPath. Any failure records "Try" and goes back.
                    // These cases line up with the YesConnect texts chosen in SetWhatsAppViewText.
                    if (FailedCount == 0)
                    {
                        if (Parameter.IsToDevice)
                        {
                            resultType = "Done";
                            OnGoBackEvent();
                        }
                        else
                        {
                            WindowsTool.OpenInFolder(ExportBase.ExportPath);
                        }
                    }
                    else
                    {
                        resultType = "Try";
                        OnGoBackEvent();
                    }

                    ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.WhatsAppFinishRecoveryButtonLeft, Parameter.IsToDevice ? "Device" : "PC", resultType);
                    break;
                case FunctionType.Quick:
                case FunctionType.Deep:
                    // Success needs both IsTransferSuccess and zero failures; a device target then
                    // goes back with resultType still "Check". Otherwise the result is "Try" when
                    // items failed, or "Done" when the transfer failed with no counted failures,
                    // and the page goes back.
                    if (Parameter.IsTransferSuccess && FailedCount == 0)
                    {
                        if (Parameter.IsToDevice)
                        {
                            OnGoBackEvent();
                        }
                        else
                        {
                            WindowsTool.OpenInFolder(ExportBase.ExportPath);
                        }

                    }
                    else
                    {
                        resultType = FailedCount > 0 ? "Try" : "Done";
                        OnGoBackEvent();
                    }
                    if (Parameter.IsFromExtractModule)
                    {
                        ModuleParameter.SubmitAction(EventCategory.Extract, EventAction.FinishEdit, TrackingLableType.FinishRecoveryButtonLeft, GetTrackingOfSelectCategory(), Parameter.IsToDevice ? "Device" : "PC", resultType);
                    }
                    else
                    {
                        ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.FinishRecoveryButtonLeft, GetTrackingOfSelectCategory(), Parameter.IsToDevice ? "Device" : "PC", resultType);
                    }

                    break;
                case FunctionType.SDCard:
                    if (Parameter.IsTransferSuccess && FailedCount == 0)
                    {
                        // SD card results open from saveFolderPath rather than
                        // ExportBase.ExportPath.
                        WindowsTool.OpenInFolder(Parameter.SDCardParameter.saveFolderPath);
                    }
                    else
                    {
                        resultType = FailedCount > 0 ? "Try" : "Done";
                        OnGoBackEvent();
                    }

                    ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.SDCardFinishRecoveryButtonLeft, Parameter.SDCardParameter.isScanDeletedData ? "Standard Recovery" : "Advanced Recovery", "PC", resultType);
                    break;

            }
        }

        public override void OnCommandRightButton()
        {
            string resultType = "Check";

            switch (Parameter.FuntionType)
            {
                case FunctionType.WhatsApp:

                    // The export folder opens only when some items succeeded and some failed,
                    // matching the check-file text set for that case. Full success or full failure
                    // goes back with "Done" or "Try".
                    if (FailedCount > 0 && SuccessCount > 0)
                    {
                        WindowsTool.OpenInFolder(ExportBase.ExportPath);
                    }
                    else
                    {
                        resultType = FailedCount > 0 ? "Try" : "Done";
                        OnGoBackEvent();
                    }

                    ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.WhatsAppFinishRecoveryButtonLeft, Parameter.IsToDevice ? "Device" : "PC", resultType);
                    break;
                case FunctionType.Quick:
                case FunctionType.Deep:
                    // This reverses the left button: a full success goes back with "Done", and
                    // anything less opens the export folder with "Check".
                    if (Parameter.IsTransferSuccess && FailedCount == 0)
                    {
                        resultType = "Done";
                        OnGoBackEvent();
                    }
                    else
                    {
                        WindowsTool.OpenInFolder(ExportBase.ExportPath);
                    }
                    if (Parameter.IsFromExtractModule)
                    {
                        ModuleParameter.SubmitAction(EventCategory.Extract, EventAction.FinishEdit, TrackingLableType.FinishRecoveryButtonLeft, GetTrackingOfSelectCategory(), Parameter.IsToDevice ? "Device" : "PC", resultType);
                    }
                    else
                    {
                        ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.FinishRecoveryButtonLeft, GetTrackingOfSelectCategory(), Parameter.IsToDevice ? "Device" : "PC", resultType);
                    }
                    break;
                case FunctionType.SDCard:
                    // Same reversal as quick and deep, but using the SD card save folder.
                    if (Parameter.IsTransferSuccess && FailedCount == 0)
                    {
                        resultType = "Done";
                        OnGoBackEvent();
                    }
                    else
                    {
                        WindowsTool.OpenInFolder(Parameter.SDCardParameter.saveFolderPath);
                    }
                    ModuleParameter.SubmitAction(EventAction.FinishEdit, TrackingLableType.SDCardFinishRecoveryButtonLeft, Parameter.SDCardParameter.isScanDeletedData ? "Standard Recovery" : "Advanced Recovery", "PC", resultType);
                    break;
            }


        }


        /// <summary>
        /// Chooses the return page; each function type issues exactly one navigation request.
        /// </summary>
        public override void OnGoBackEvent()
        {

            switch (Parameter.FuntionType)
            {
                case FunctionType.WhatsApp:
                    Parameter.whatsAppRecoveryParameter.IsNeedReadData = false;
                    RequestNavigate(NavigationTable.Recover_SwitchFunction, NavigationName.WhatsAppInterface);
                    break;
                case FunctionType.Quick:
                case FunctionType.Deep:

                    // A null lookup means no device with the recorded serial is currently found.
                    // In that case the user goes to the quick or deep selection page, chosen by
                    // IsDeepRecover. Otherwise the recovery view reopens in the extract or recover
                    // region, depending on IsFromExtractModule.
                    if (AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(Parameter.DeviceRecoverParameter.DeviceNumber) == null)
                    {

                        RequestNavigate(NavigationTable.Recover_SwitchFunction, Parameter.DeviceRecoverParameter.IsDeepRecover ? NavigationName.Deep : NavigationName.Quick);
                    }
                    else
                    {
                        if (Parameter.IsFromExtractModule)
                        {
                            RequestNavigate(NavigationTable.Extract_SwitchFunction, NavigationName.RecoverInterface);
                        }
                        else
                        {
                            RequestNavigate(NavigationTable.Recover_SwitchFunction, NavigationName.RecoverInterface);
                        }
                    }

                    break;
                case FunctionType.SDCard:

                    RequestNavigate(NavigationTable.Recover_SwitchFunction, NavigationName.SDCardSelectInterface);

                    break;
            }


        }

        private void Commit()
        {
            // DeviceRecoverParameter may be null here, in which case a null serial is passed to
            // CommitDevice.
            var deviceSerialNum = Parameter.DeviceRecoverParameter?.DeviceNumber;
            string functionString = "";
            CommitDevice(PageType.ExportComplete, deviceSerialNum, functionString);
        }

        private void SetViewText()
        {
            // The NoContent button is shown only when the target is the PC.
            ShowNoContent = !Parameter.IsToDevice;


            switch (Parameter.FuntionType)
            {
                case FunctionType.WhatsApp:
                    SetWhatsAppViewText();
                    break;
                case FunctionType.Quick:
                case FunctionType.Deep:
                // Quick, deep and SD card share one text builder, which keys on IsTransferSuccess.
                case FunctionType.SDCard:
                    SetSDCardViewText();
                    break;
            }
        }


        private void SetWhatsAppViewText()
        {
            string resourceType = "SDCardRecvoer_Finished_Success_Title";


            // Resource keys pick singular or plural wording from the counts. For a partial result,
            // 2 successes and 1 failure select PartialSuccess_Tip21, formatted with (2, 1), while
            // 1 success and 3 failures select Tip12.
            if (FailedCount == 0)
            {
                YesConnect = GetResourceValue(Parameter.IsToDevice ? "SDCardRecvoer_Finished_Success_Button_Complete" : "SDCardRecvoer_Finished_Success_Button_CheckFile");
                NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_Complete");
                resourceType = SuccessCount == 1 ? "SDCardRecvoer_Finished_Success_Tip" : "SDCardRecvoer_Finished_Success_Tip1";
                CompleteTip = StringExtension.Format(GetResourceValue(resourceType), SuccessCount);
                CompleteTitle = GetResourceValue("SDCardRecvoer_Finished_Success_Title");
            }
            else
            {
                if (SuccessCount == 0)
                {
                    YesConnect = GetResourceValue("SDCardRecvoer_Finished_Failed_Button_TryAgain");
                    NoContent = GetResourceValue("Unlock_Complete_Done");

                    resourceType = FailedCount == 1 ? "SDCardRecvoer_Finished_Failed_Tip" : "SDCardRecvoer_Finished_Failed_Tip1";
                    CompleteTip = StringExtension.Format(GetResourceValue(resourceType), FailedCount);
                    CompleteTitle = GetResourceValue("Extract_Transfer_Failed_Title");
                }
                else
                {
                    YesConnect = GetResourceValue("SDCardRecvoer_Finished_PartialSuccess_Button_Retry");
                    NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_CheckFile");

                    if (SuccessCount == 1)
                    {
                        resourceType = FailedCount == 1 ? "SDCardRecvoer_Finished_PartialSuccess_Tip11" : "SDCardRecvoer_Finished_PartialSuccess_Tip12";
                        CompleteTip = StringExtension.Format(GetResourceValue(resourceType), SuccessCount, FailedCount);
                    }

                    if (SuccessCount > 1)
                    {
                        resourceType = FailedCount == 1 ? "SDCardRecvoer_Finished_PartialSuccess_Tip21" : "SDCardRecvoer_Finished_PartialSuccess_Tip22";
                        CompleteTip = StringExtension.Format(GetResourceValue(resourceType), SuccessCount, FailedCount);
                    }

                    CompleteTitle = GetResourceValue("Extract_Transfer_PartialSuccess_Title");
                }
            }
        }


        private void SetSDCardViewText()
        {
            // IsTransferSuccess is checked before the counts, so the failure texts appear whenever
            // the transfer failed, whatever SuccessCount is.
            if (Parameter.IsTransferSuccess)
            {
                if (FailedCount > 0)
                {
                    CompleteTitle = GetResourceValue("SDCardRecvoer_Finished_PartialSuccess_Title");
                    string resourceType = "";
                    // The singular-success keys cover SuccessCount 0 as well. For example, a
                    // successful transfer with 0 successes and 4 failures uses Tip12.
                    if (SuccessCount <= 1)
                    {
                        if (FailedCount == 1)
                        {
                            resourceType = "SDCardRecvoer_Finished_PartialSuccess_Tip11";
                        }
                        else
                        {
                            resourceType = "SDCardRecvoer_Finished_PartialSuccess_Tip12";
                        }
                    }
                    else
                    {
                        if (FailedCount == 1)
                        {
                            resourceType = "SDCardRecvoer_Finished_PartialSuccess_Tip21";
                        }
                        else
                        {
                            resourceType = "SDCardRecvoer_Finished_PartialSuccess_Tip22";
                        }
                    }

                    DelegateCommand viewCommand = new DelegateCommand(OnViewFailedItems);
                    var tipString = String.Format(GetResourceValue(resourceType), SuccessCount, FailedCount);

                    // The tip becomes a text block with a clickable view-items label bound to
                    // viewCommand, which opens the failed-reason view through OnViewFailedItems.
                    CompleteTip = UITool.CreateClickTextBlock(tipString, GetBrushValue("Brush_Foreground_Explian"), "XXXX", GetResourceValue("SDCardRecvoer_Finished_PartialSuccess_Button_ViewItem"), viewCommand, "StyleFontButton");


                    YesConnect = GetResourceValue("SDCardRecvoer_Finished_PartialSuccess_Button_Retry");
                    NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_CheckFile");

                }
                else
                {
                    CompleteTitle = GetResourceValue("SDCardRecvoer_Finished_Success_Title");
                    // Singular or plural is chosen from TotalCount, but the number shown is
                    // SuccessCount.
                    CompleteTip = String.Format(GetResourceValue(TotalCount > 1 ? "SDCardRecvoer_Finished_Success_Tip1" : "SDCardRecvoer_Finished_Success_Tip"), SuccessCount);
                    YesConnect = GetResourceValue(Parameter.IsToDevice? "SDCardRecvoer_Finished_Success_Button_Complete" : "SDCardRecvoer_Finished_Success_Button_CheckFile");
                    NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_Complete");

                }
            }
            else
            {

                CompleteTitle = GetResourceValue("SDCardRecvoer_Finished_Failed_Title");

                // The failure tip shows TotalCount rather than FailedCount, and keeps the same
                // clickable view-items link as the partial case.
                var tipString = String.Format(GetResourceValue(TotalCount > 1 ? "SDCardRecvoer_Finished_Failed_Tip1" : "SDCardRecvoer_Finished_Failed_Tip"), TotalCount);
                DelegateCommand viewCommand = new DelegateCommand(OnViewFailedItems);

                CompleteTip = UITool.CreateClickTextBlock(tipString, GetBrushValue("Brush_Foreground_Explian"), "XXXX", GetResourceValue("SDCardRecvoer_Finished_PartialSuccess_Button_ViewItem"), viewCommand, "StyleFontButton");

                YesConnect = GetResourceValue("SDCardRecvoer_Finished_Failed_Button_TryAgain");
                NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_Complete");

            }

        }

        private void OnViewFailedItems()
        {
            OpenFailedReason();
        }

        /// <summary>
        /// Builds a comma-separated list of the selected data categories for tracking. Keys A and B
        /// produce "A,B,", then the trailing comma is removed. With no entries, Length is 0 and
        /// Remove(-1, 1) throws ArgumentOutOfRangeException, so at least one category must be
        /// selected and DeviceRecoverParameter must be non-null.
        /// </summary>
        private string GetTrackingOfSelectCategory()
        {
            StringBuilder category = new StringBuilder();
            foreach (var c in Parameter.DeviceRecoverParameter.SelectedData)
            {
                category.Append(String.Format("{0},", c.Key));
            }

            return category.ToString().Remove(category.Length - 1, 1);
        }
    }
}
