/*
 * Recovers the selected SD card files into a save folder and reports progress. StartTransfer wraps
 * the selection in a synthetic root item and hands it to the partition scanner from the recover
 * parameter. Progress and finish handlers stay attached only while Recover runs. The finish
 * handler records success, adds the recovered count to ResultDataManager and navigates to the
 * function-switch page, while OnCommandStop gives the scanner a confirmation callback.
 */
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Transmisstion;
using Module.Recover.Model;
using Module.Recover.Model.SDCard;
using PartitionScan.Model.PartitionData;
using PartitionScan.Model.Recover;
using PartitionScan.Partition;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using System.Collections.Generic;
using Utilities.AppTool;
using Utilities.Extensions;

namespace Module.Recover.ViewModel.Transmission
{
    class SDCardTransmission : TransmissionBaseViewModel
    {
        RecoverModuleParameter Parameter;


        public SDCardTransmission(ModuleParameterBase parameterBase) : base(parameterBase)
        {
            Parameter = (RecoverModuleParameter)ModuleParameter;

            IsShowStopButton = true;
            TransmissionTitle = base.GetResourceValue("SDCardRecvoer_Transmission_Title");
            TransmissionTip = base.GetResourceValue("SDCardRecvoer_Transmission_Tip");
        }

        public override void StartTransfer()
        {
            FileItem root = CreateRoot();

            PartitionBase partitionScan = Parameter.SDCardParameter.partitionScan;
            partitionScan.RecoverProgress += Partition_RecoverProgress;
            partitionScan.RecoverSignleFile += Partition_RecoverSignleFile;
            partitionScan.RecoveryFinished += PartitionScan_RecoveryFinished;
            partitionScan.Recover(root, Parameter.SDCardParameter.saveFolderPath);

            // The scanner belongs to the shared SD card parameter, so the handlers are removed
            // once Recover returns and do not stay attached to it.
            partitionScan.RecoverProgress -= Partition_RecoverProgress;
            partitionScan.RecoverSignleFile -= Partition_RecoverSignleFile;
            partitionScan.RecoveryFinished -= PartitionScan_RecoveryFinished;
        }

        /// <summary>
        /// Builds a root flagged IsRoot whose children are each selected item's _file, in selection
        /// order. An empty selection gives a root with no children.
        /// </summary>
        FileItem CreateRoot()
        {
            List<SDCardDataItem> sourcelist= Parameter.SDCardParameter.SelectedItems;

            FileItem item = new FileItem() { IsRoot = true };

            foreach (var m in sourcelist)
            {
                item.Child.Add(m._file);
            }
            return item;
        }


        private void Partition_RecoverProgress(double obj)
        {
            IsWaittingAnimation = false;
            TransmissionProgress = obj;
            // The format "0.00" gives two decimals; for example, 7.456 is shown as "7.46".
            TransmissionProgressTip = base.GetResourceValue("SDCardRecvoer_Transmission_ProgressTip").Format(obj.ToString("0.00"));
        }

        private void Partition_RecoverSignleFile(RecoverySignleFile obj)
        {

        }

        private void PartitionScan_RecoveryFinished(RecoverResult obj)
        {
            // Only SpaceNotEnough counts as a failure; every other result type is reported as
            // success.
            ModuleParameter.IsTransferSuccess = (obj.resultType != RecoverResultType.SpaceNotEnough);
            ResultDataManager.Instance.AddSuccessCount(obj.successCount);
            AddNavigateParameter(NavigationParameter.PREVIOUS_DATA, ModuleParameter);
            RequestNavigate("Recover_SwitchFunction", NavigationName.MAIN_WINDOW_CONTENT_REGION);
        }

        public override void OnCommandStop()
        {
            // This call has no null check, so SDCardParameter.partitionScan must be set before the
            // stop command is used.
            Parameter.SDCardParameter.partitionScan.SkipThread(() =>
            {
                bool result = base.OpenConfirmationWindow(base.GetResourceValue("PromptWindow_Tranfering_Stop"), ConfirmWindowButtonType.YesNo);

                ModuleParameter.IsTransferSkiped = result;

                return result;
            });

        }
    }
}
