/*
 * Lists the reasons that finished transfers failed, for display in a dialog. When the dialog
 * opens, DialogOpened clears the list, raises IsLoadingData and hands CreateItems to a worker
 * thread. CreateItems walks ResultDataManager.Instance.ResultList and turns each failure type into
 * a localized reason. GetName reads a display name from the runtime type of the transferred item,
 * and each finished row is added to DataItems on the main thread. IsLoadingData drops back to
 * false when the worker either finishes or reports an error.
 */
using Prism.Services.Dialogs;
using System;
using Utilities.AppTool;
using Service.Export.Model;
using Service.Export.Model.SocailModel;
using System.Collections.ObjectModel;
using Utilities.ThreadInvoke;
using Utilities;

namespace Module.Base.ViewModel.DialogWindow
{
    public class CheckReasonViewModel : DialogWindowBase
    {
        /// <summary>
        /// Backing field for IsLoadingData; SetProperty raises change notification only when the
        /// value actually changes.
        /// </summary>
        bool isLoadingData;

        public bool IsLoadingData
        {
            get { return isLoadingData; }
            set { SetProperty(ref isLoadingData, value); }
        }

        /// <summary>
        /// Rows bound to the view; CreateItems adds to it only through InvokeByMainThread, since a
        /// bound WPF collection must be changed on the UI thread.
        /// </summary>
        public ObservableCollection<ReasonModel> DataItems { get; set; }

        public CheckReasonViewModel()
        {
            DataItems = new ObservableCollection<ReasonModel>();
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            IsLoadingData = true;
            // Cleared on the calling thread before the worker starts, so rows from an earlier
            // opening of the same instance do not stay in the list.
            DataItems.Clear();
            // The first delegate does the work and the second handles an error; both clear
            // IsLoadingData so the loading state cannot stay on after a failure.
            FunctionInvoke.InvokeByThread(
                () =>
                {
                    CreateItems();
                    IsLoadingData = false;
                },
                (error) =>
                {
                    IsLoadingData = false;
                });
        }

        private void CreateItems()
        {
            // 可以在线程中进行循环创建数据，然后通过 FunctionInvoke.InvokeByMainThread 来添加
            // 数据到列表（注意，这里的 Func 必须不占用太多时间，以避免阻塞界面）
            foreach (ResultModel item in ResultDataManager.Instance.ResultList)
            {
                ReasonModel model = new ReasonModel();
                // Default key for any failure type outside the three cases below, e.g. a
                // FailedType not listed keeps "Error_File_UnKown".
                string resourceKey = "Error_File_UnKown";
                switch (item.FailedType)
                {
                    case EnumTransferResult.FileNotExistResult:
                        resourceKey = "Error_File_NotExist";
                        break;
                    case EnumTransferResult.FileCopyFailResult:
                        resourceKey = "Error_File_CopyFail";
                        break;
                    case EnumTransferResult.InternetFail:
                        resourceKey = "Error_Interner_Anomaly";
                        break;
                }

                // The key chosen above is turned into display text here, so the reason follows the
                // current resource language.
                model.Reason = GetResourceValue(resourceKey);
                model.Name = GetName(item);


                // Each row is posted separately; model is a new local in every iteration, so each
                // posted delegate adds its own row.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    DataItems.Add(model);
                });
            }
        }

        /// <summary>
        /// Tests TransferItem against known types in order and reads that type's name member; any
        /// other type leaves the name as "" and writes a warning with the type name.
        /// </summary>
        private string GetName(ResultModel result)
        {
            string name = "";
            if (result.TransferItem is string)
            {
                name = (string)result.TransferItem;
            }
            else if (result.TransferItem is SELLEVEXMedia)
            {
                name = ((SELLEVEXMedia)result.TransferItem).MName;
            }
            else if (result.TransferItem is SELLEVEXDocument)
            {
                name = ((SELLEVEXDocument)result.TransferItem).DName;
            }
            else if (result.TransferItem is SELLEVEXAlbum.Types.Photo)
            {
                name = ((SELLEVEXAlbum.Types.Photo)result.TransferItem).PName;
            }
            else if (result.TransferItem is IMBSMSChat.Types.Message.Types.Attachment)
            {
                name = ((IMBSMSChat.Types.Message.Types.Attachment)result.TransferItem).APartName;
            }
            else if (result.TransferItem is ECalendarModel)
            {
                name = ((ECalendarModel)result.TransferItem).Title;
            }
            else if (result.TransferItem is ECallLogModel)
            {
                name = ((ECallLogModel)result.TransferItem).Name;
            }
            else if (result.TransferItem is EContactModel)
            {
                name = ((EContactModel)result.TransferItem).FullName;
            }
            else if (result.TransferItem is EWiFiModel)
            {
                name = ((EWiFiModel)result.TransferItem).WifiName;
            }
            else if (result.TransferItem is SocialChatModel)
            {
                // The item is matched as SocialChatModel but its title is read through the
                // SelectableBase type.
                name = ((SelectableBase)result.TransferItem).Title;
            }
            else
            {
                WriteWarning("type <" + result.TransferItem.GetType().Name + "> is not support to view");
            }
            return name;
        }
    }


    /// <summary>
    /// One row of the reason list: the item name and its localized failure text; IsSelected is not
    /// set by CheckReasonViewModel.
    /// </summary>
    public class ReasonModel
    {
        public bool IsSelected { get; set; }

        public string Name { get; set; }

        // 列表项内容
        public string Reason { get; set; }
    }
}
