/*
 * Result page shown after SIM contacts are exported to the PC. On navigation it fills the title,
 * tip and button captions from ModuleParameter.IsTransferSuccess. It also submits a result
 * tracking record based on AppTool.ResultDataManager. The left button opens the export folder. The
 * right button tracks Done or Try, sets sIMParameter.IsBack and goes back to the SIM data page,
 * which then keeps its loaded list.
 */
using Module.Extract.Model;
using Prism.Regions;
using Service.Export.ExportService;
using Utilities;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.ViewModel.Complete;
using Module.Extract.Service;
using Microsoft.Win32;
using Utilities.Win32;
using Project.Enums.Control;
using Core.Tracing.Enum;
using AppTool = Utilities.AppTool;
namespace Module.Extract.ViewModel.SIMCard
{
    public class SIMTransmissionCompleteViewModel : CompletedBaseViewModel
    {
        public override void OnCommandLeftButton()
        {

            #region 统计模块
            ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "PC", "Check");
            #endregion

            WindowsTool.OpenInFolder(ExportBase.ExportPath, "");
        }

        /// <summary>
        /// IsBack is set before navigating, so SIMDataDisplayedViewModel skips ResetProperty and
        /// LoadData on re-entry. The as cast yields null, and then a NullReferenceException, if the
        /// parameter is not an ExtractModuleParameter.
        /// </summary>
        public override void OnCommandRightButton()
        {
            (ModuleParameter as ExtractModuleParameter).sIMParameter.IsBack = true;

            #region 统计模块
            if (ModuleParameter.IsTransferSuccess)
            {
                ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Destination_Source, "PC", "Done");

            }
            else
                ModuleParameter.SubmitAction(EventAction.Command,TrackingLableType.Type_Destination_Source, "PC", "Try");
            #endregion
            RequestNavigate("Extract_SwitchFunction", NavigationName.SwitchFunctionSIMDataDisplayed);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitUI();
            TraceDateCommit();
        }

        //初始化UI界面
        private void InitUI()
        {

            if (ModuleParameter.IsTransferSuccess)
            {
                CompleteTitle = GetResourceValue("Extract_Transfer_Complete_Title");
                // The plural tip key is used when TotalCount exceeds 1, and the number shown is
                // SuccessCount. For example, TotalCount 3 and SuccessCount 3 gives the Tip1 text
                // with 3.
                CompleteTip = string.Format(GetResourceValue(TotalCount > 1 ? "SDCardRecvoer_Finished_Success_Tip1":"SDCardRecvoer_Finished_Success_Tip"),
                    SuccessCount);
                YesConnect = GetResourceValue("SDCardRecvoer_Finished_Success_Button_CheckFile");
                NoContent = GetResourceValue("SDCardRecvoer_Finished_Success_Button_Complete");
            }
            else
            {
                // On failure only the left caption is set, to Retry; NoContent is not assigned on
                // this path.
                CompleteTitle = GetResourceValue("Extract_Transfer_Failed_Title");
                CompleteTip = GetResourceValue("Extract_Transfer_Failed_Tip");
                YesConnect = GetResourceValue("Button_Retry");
            }

            // Home and Back are enabled on this page in either outcome.
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
        }

        /// <summary>
        /// An empty ResultList gives Successfully, SuccessCount 0 gives Failure, and a positive
        /// SuccessCount gives Partial Success. The destination label is always PC.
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
            ModuleParameter.SubmitAction(EventAction.Command, TrackingLableType.Type_Result, "PC", result);
        }
    }
}
