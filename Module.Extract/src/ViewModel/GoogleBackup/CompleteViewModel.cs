/*
 * Drives the result page shown after a Google backup transfer finishes, for both the
 * Android-device and PC destinations. On arrival it casts the module parameter and builds the
 * title, tip and button captions from the transfer outcome and the counts in
 * AppTool.ResultDataManager. It then submits a tracking record for the result. Depending on the
 * outcome, the two buttons open the export folder, launch Explorer on a configured path, or call
 * BackNavgation. BackNavgation marks the Google parameter as returning and picks the page to go
 * back to from the extract type. Most handlers read the extract field, so OnNavigatedTo must run
 * before any button is used.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Module.Base.Enums;
using Module.Base.Utilities;
using Module.Extract.Model;
using Module.Extract.View;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Data;
using Project.Events.FunctionButton;
using System.Diagnostics;
using Service.Export.ExportService;
using Module.Base.Model.Parameter;
using Utilities.WPF.UI;
using Utilities;
using Utilities.Config;
using Module.Base.ViewModel.Complete;
using MessageBox = System.Windows.MessageBox;
using Module.Extract.Service;
using Microsoft.Win32;
using Utilities.Win32;
using Core.Tracing.Enum;
using Module.Extract.Enums;
using AppTool = Utilities.AppTool;

namespace Module.Extract.ViewModel.GoogleBackup
{
    public class CompleteViewModel : CompletedBaseViewModel
    {
        /// <summary>
        /// Set from ModuleParameter in OnNavigatedTo and null until then; the button handlers,
        /// InitionPanel, TraceDateCommit and BackNavgation all dereference it without checks.
        /// </summary>
        private ExtractModuleParameter extract;
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Re-enables the function buttons that ExtractTransferViewModel disabled with
            // Publish(false) while the transfer ran.
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(true);
            // The cast must come before InitionPanel and TraceDateCommit, which both read extract;
            // a parameter of any other type throws InvalidCastException here.
            extract = (ExtractModuleParameter)ModuleParameter;
            InitionPanel();
            TraceDateCommit();
        }

        /// <summary>
        /// After a successful PC transfer the left button opens the export folder and stays on this
        /// page. After a successful device transfer it returns through BackNavgation. After a
        /// failure it records Try for the destination and also returns, so the transfer can be run
        /// again.
        /// </summary>
        public override void OnCommandLeftButton()
        {
            if (extract.IsTransferSuccess)
            {
                if (extract.googleParameter.transferType == TransferType.PC)
                {
                    #region 统计模块
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "PC", "Check");
                    #endregion
                    // Opens ExportBase.ExportPath in a folder window; no navigation follows, so
                    // the result page remains shown.
                    WindowsTool.OpenInFolder(ExportBase.ExportPath, "");
                }
                else
                {
                    #region 统计模块
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "Device", "Done");
                    #endregion
                    BackNavgation();
                }
            }
            else
            {

                #region 统计模块
                if (extract.googleParameter.transferType == TransferType.PC)
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "PC", "Try");
                else
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "Device", "Try");
                #endregion
                BackNavgation();
            }
        }

        /// <summary>
        /// For PC the right button tracks Done or Try and returns. For a device it returns only on
        /// success. On failure it instead opens a configured path in Explorer and leaves this page
        /// shown.
        /// </summary>
        public override void OnCommandRightButton()
        {
            #region 统计模块
            if (extract.googleParameter.transferType == TransferType.PC)
            {
                string reslut;
                if (extract.IsTransferSuccess)
                    reslut = "Done";
                else
                    reslut = "Try";
                ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "PC", reslut);
                BackNavgation();
            }
            else
            {
                if (extract.IsTransferSuccess)
                {
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "Device", "Done");
                    BackNavgation();
                }
                else
                {
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "Device", "Try");
                    // The path is read from the page configuration each time the button is pressed
                    // and passed unchanged to Explorer as its argument.
                    string path = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.PageConfig, CSecondNodeKey.TranserWAToUseConfigPath);
                    Process.Start("Explorer", path);
                }
            }
            #endregion

        }

        /// <summary>
        /// Back from the navigation bar takes the same route as the Done and Try buttons, so isBack
        /// is set before leaving.
        /// </summary>
        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            this.BackNavgation();
        }

        /// <summary>
        /// Android shows only the left button, captioned Complete or TryAgain. PC shows both
        /// buttons, with Complete on the right in either outcome. CreateResultPage then fills the
        /// title and tip.
        /// </summary>
        private void InitionPanel()
        {
            // The device is committed only for Android transfers where at least one item
            // succeeded; a PC transfer or zero successes skips it.
            if (AppTool.ResultDataManager.Instance.SuccessCount > 0 && extract.googleParameter.transferType == TransferType.Android)
            {
                //提交设备
                CommitDevice();
            }
            if (extract.IsTransferSuccess)
            {
                if (extract.googleParameter.transferType == TransferType.Android)
                {
                    ShowNoContent = false;
                    YesConnect = GetResourceValue("SDCardRecvoer_Finished_Success_Button_Complete");
                }
                else
                {
                    ShowNoContent = true;
                    YesConnect = GetResourceValue("SDCardRecvoer_Finished_Success_Button_CheckFile");
                    NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_Complete");
                }
            }
            else
            {
                if (extract.googleParameter.transferType == TransferType.Android)
                {
                    ShowNoContent = false;
                    YesConnect = GetResourceValue("SDCardRecvoer_Finished_Failed_Button_TryAgain");
                }
                else
                {
                    ShowNoContent = true;
                    YesConnect = GetResourceValue("SDCardRecvoer_Finished_Failed_Button_TryAgain");
                    NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_Complete");
                }
            }

            CreateResultPage();
        }

        /// <summary>
        /// Passes the connected device's serial number and name to the base CommitDevice under
        /// PageType.AndroidBackupSelectData; _currentDevice and its DeviceInfo are read without
        /// null checks.
        /// </summary>
        private void CommitDevice()
        {
            string serial = extract._currentDevice.SerialNumber;
            string deviceName = extract._currentDevice.DeviceInfo.deviceName;
            CommitDevice(PageType.AndroidBackupSelectData, serial, deviceName);
        }

        /// <summary>
        /// Maps the counts to a tracking label: an empty ResultList gives Successfully; otherwise
        /// SuccessCount 0 gives Failure and a positive SuccessCount gives Partial Success. For
        /// example, 2 entries with SuccessCount 3 yields Partial Success.
        /// </summary>
        private void TraceDateCommit()
        {
            string result = "";

            if (AppTool.ResultDataManager.Instance.ResultList.Count == 0)
                result = "Successfully";
            else if (AppTool.ResultDataManager.Instance.SuccessCount == 0)
                result = "Failure";
            else if (AppTool.ResultDataManager.Instance.SuccessCount > 0 && AppTool.ResultDataManager.Instance.ResultList.Count > 0)
                result = "Partial Success";
            else
                result = "Stop";

            // The destination label is Device for Android and PC for any other transfer type. When
            // WhatsApp is among the selected types the record is a plain Type_Result; otherwise it
            // also carries SelectedTypeString.
            if (extract.googleParameter.transferType == TransferType.Android)
            {
                if (extract.googleParameter.SelectTypeList.Contains(DataType.WhatsApp))
                {
                    #region 统计模块
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Result, "Device", result);
                    #endregion
                }
                else
                {
                    #region 统计模块
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Channel_Module_Result, extract.SelectedTypeString, "Device", result);
                    #endregion
                }
            }
            else
            {
                if (extract.googleParameter.SelectTypeList.Contains(DataType.WhatsApp))
                {
                    #region 统计模块
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Result, "PC", result);
                    #endregion
                }
                else
                {
                    #region 统计模块
                    ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Channel_Module_Result, extract.SelectedTypeString, "PC", result);
                    #endregion
                }
            }
        }
        /// <summary>
        /// isBack is set before RequestNavigate, so it is already true when the target page is
        /// entered. The three social extract types each route to their own social media page; every
        /// other type goes to the Google file list.
        /// </summary>
        private void BackNavgation()
        {
            extract.googleParameter.isBack = true;
            // Default target, kept for any extract type the switch does not list.
            NavigationName location = NavigationName.SwitchFunctionGoogleFileDisplayed;
            switch (extract.googleParameter.extractType)
            {
                case global::Service.Google.Enums.ExtractDataType.SocialResotre:
                    location = NavigationName.SwitchFunctionSocialMedia;
                    break;
                case global::Service.Google.Enums.ExtractDataType.SocialExtraction:
                    location = NavigationName.SwitchFunctionSocialMediaExtraction;
                    break;
                case global::Service.Google.Enums.ExtractDataType.SocialTakeout:
                    location = NavigationName.SwitchFunctionSocialMediaDetial;
                    break;
            }
            
            RequestNavigate("Extract_SwitchFunction", location);
        }

        /// <summary>
        /// Treats ResultList entries as failures and SuccessCount as successes. With no failures it
        /// shows a complete tip with the success count. With no successes it shows a failed tip
        /// with the failure count. With both non-zero it picks one of four partial-success keys by
        /// whether each count is 1. For example, 1 success and 3 failures gives Tip12, and 4
        /// successes and 1 failure gives Tip21.
        /// </summary>
        private void CreateResultPage()
        {
            string key = "Extract_Transfer_Complete_Tip";
            int failureCount = AppTool.ResultDataManager.Instance.ResultList.Count();
            int successCount = (int)AppTool.ResultDataManager.Instance.SuccessCount;
            //没有失败项
            if (failureCount == 0)
            {
                // With zero failures and zero successes this takes the plural key and formats 0
                // into it.
                key =  successCount == 1 ? "Extract_Transfer_Complete_Tip" : "Extract_Transfer_Complete_Tips";
                
                CompleteTip = UITool.CreateTextBlock(
                    string.Format(GetResourceValue(key), successCount),
                    GetBrushValue("Brush_Foreground_Explian"));
                CompleteTitle = GetResourceValue("Extract_Transfer_Complete_Title");
                return;
            }
            //成功数为0
            if (successCount == 0)
            {
                key = failureCount == 1 ? "Extract_Transfer_Failed_Tip" : "Extract_Transfer_Failed_Tips";
                CompleteTip = UITool.CreateTextBlock(
                    string.Format(GetResourceValue(key), failureCount),
                    GetBrushValue("Brush_Foreground_Explian"));
                CompleteTitle = GetResourceValue("Extract_Transfer_Failed_Title");
                return;
            }
            if (successCount == 1)
            {
                key = failureCount == 1 ? "Extract_Transfer_PartialSuccess_Tip11" : "Extract_Transfer_PartialSuccess_Tip12";
            }
            if (successCount > 1)
            {
                key = failureCount == 1 ? "Extract_Transfer_PartialSuccess_Tip21" : "Extract_Transfer_PartialSuccess_Tip22";
            }
            // For a partial result the tip is a clickable text block. The XXXX token is both the
            // third format argument and a separate argument to CreateClickTextBlock, passed
            // alongside the CheckReason resource, a command and a style name.
            CompleteTip = UITool.CreateClickTextBlock(
                string.Format(GetResourceValue(key), successCount.ToString(), failureCount.ToString(), "XXXX"),
                GetBrushValue("SDCardRecvoer_Finished_CheckReason"), "XXXX",
                GetResourceValue("SDCardRecvoer_Finished_CheckReason"),
                new DelegateCommand(() =>
                {
                }),
                "StyleFontButton");

            CompleteTitle = GetResourceValue("Extract_Transfer_PartialSuccess_Title");
        }
    }
}
