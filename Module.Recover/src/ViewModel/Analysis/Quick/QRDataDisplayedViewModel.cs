/*
 * Shows the data read from a connected Android device for the categories chosen earlier, then
 * starts the recover-to-device or export-to-PC flow. On navigation it caches the shared
 * DeviceRecoverParameter. It builds one category node per selected category, adding an extra
 * companion node for some types. On a worker thread it queries each category and copies message
 * attachments into their own node. Thumbnails are fetched per item on demand. The command handlers
 * gather the checked items into DeviceRecoverParameter.SelectedData, run permission and
 * registration checks, and navigate to the export page. A disconnect of the same device, or going
 * back or home, removes the disconnect handler.
 */
using Core.Tracing.Enum;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.Model.Parameter;
using Module.Base.Model.Parameter.Dialog.Permission;
using Module.Base.Tool;
using Module.Base.Utilities;
using Module.Base.ViewModel.CommonControl.DataDisplayed;
using Module.Recover.Enums;
using Module.Recover.Model;
using Module.Recover.Model.Device;
using Module.Recover.Service;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Enums.Data;
using Project.Events.FunctionButton;
using Prism;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Service.Android.Connection;
using Service.Android.Device;
using Utilities;
using Utilities.AppTool;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.WPF.Photo;
using System.Linq;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Text;

namespace Module.Recover.ViewModel.Analysis.Quick
{
    /// <summary>
    /// QRDataDisplayedViewModel
    /// </summary>
    class QRDataDisplayedViewModel : DataDisplayedViewModel
    {
        /// <summary>
        /// Cached from the module parameter in OnNavigatedToNew. Data loading, thumbnail fetching
        /// and every command read it, so navigation must have happened before any of them run.
        /// </summary>
        DeviceRecoverParameter _deviceRecoverParameter;

        /// <summary>
        /// Set Dedault parameter
        /// </summary>
        public QRDataDisplayedViewModel()
        {
            DataDisplayedRegionName = "Recover_DataDisplayed_Quick";
        }

        /// <summary>
        /// Runs on every navigation to this page, but device data is read only when IsNeedReadData
        /// is set. The tracking label is the caller's TrackingFrom for deep recovery and "QR"
        /// otherwise.
        /// </summary>
        public override void OnNavigatedToNew(NavigationContext navigationContext)
        {
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(false);

            // Subscribed on every navigation and removed in OnGoBackEvent and
            // OnRequestCanGoHomeEvent, so each way of leaving the page must unsubscribe.
            AndroidConnect.Instance.DeviceDisconnectedEvent += Instance_DeviceDisconnectedEvent;

            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;

            _deviceRecoverParameter = ((RecoverModuleParameter)ModuleParameter).DeviceRecoverParameter;

            LoadDeviceData();

            var deviceRecovrTracking = "";
            if (_deviceRecoverParameter.IsDeepRecover)
            {
                deviceRecovrTracking = _deviceRecoverParameter.TrackingFrom;
            }
            else
            {
                deviceRecovrTracking = "QR";
            }

            IsShowToDevice = true;
            // The to-device button needs at least one selected deleted item. SetSelectionTip keeps
            // this in step as the selection changes.
            IsToDeviceEnabled = SelectedDeletedCount > 0;

            // When the page is reached from the extract module, the extract parameter gets this
            // module's go-back event and tracking is filed under the Extract category.
            if (((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                ((RecoverModuleParameter)ModuleParameter).ExtractModuleParamwter.GoBackEvent = ModuleParameter.GoBackEvent;
                ModuleParameter.SubmitAction(EventCategory.Extract, EventAction.ShowResult, TrackingLableType.PageSplit, deviceRecovrTracking, ((RecoverModuleParameter)ModuleParameter).TrackingSelectedCategoryString);
                return;
            }

            ModuleParameter.SubmitAction(EventAction.ShowResult, TrackingLableType.PageSplit, deviceRecovrTracking, ((RecoverModuleParameter)ModuleParameter).TrackingSelectedCategoryString);
        }

        /// <summary>
        /// Reacts only when the disconnected serial matches the device being shown, compared
        /// without regard to case. IsLoadingData is cleared first so OnGoBackEvent skips its "still
        /// scanning" confirmation and leaves at once.
        /// </summary>
        private void Instance_DeviceDisconnectedEvent(AdbDevice obj)
        {
            if (((RecoverModuleParameter)ModuleParameter).DeviceRecoverParameter?.DeviceNumber?.Equals(obj.SerialNumber, StringComparison.InvariantCultureIgnoreCase) == true)
            {
                IsLoadingData = false;
                OnGoBackEvent();
            }
        }

        #region DataLoad

        /// <summary>
        /// Clearing IsNeedReadData before loading means that returning to this page later keeps the
        /// loaded tree rather than querying the device again. A new read needs a fresh parameter
        /// with the flag set.
        /// </summary>
        private void LoadDeviceData()
        {
            if (!_deviceRecoverParameter.IsNeedReadData)
            {
                return;
            }
            SelectionTip = null;
            _deviceRecoverParameter.IsNeedReadData = false;

            // Rebuilds CategoryRoot and CategoryItems from SelectedCategorys before the worker
            // thread walks them.
            ResetProperty();

            CategoryRoot.CategoryName = AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(_deviceRecoverParameter.DeviceNumber).DeviceInfo.deviceName;

            // Everything in this block runs off the UI thread. LoadDataFinished is called on both
            // the success path and the error path, so the page always leaves its loading state.
            FunctionInvoke.InvokeByThread(() =>
            {
                var device = AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(_deviceRecoverParameter.DeviceNumber);

                var dataLoder = new AndroidDataService(_deviceRecoverParameter.DeviceNumber);
                var parameter = new AndroidPermissionParameter
                {
                    deviceNumber = _deviceRecoverParameter.DeviceNumber,
                    checkPermissionType = 0
                };
                // Permission check type 0 runs before any query. The dialog opens from the worker
                // thread, and its return value is ignored here.
                AddDialogWindowParameter(DialogWindowParameter.AndroidCheckPermisionParameter, parameter);

                OpenDialogWindow(DialogWindowName.AndroidCheckPermissionWindow, "", true);

                // AttachmentDetail is skipped because it has no query of its own. It is filled and
                // completed from the Message category through LoadMessageAttachment.
                foreach (DataCategoryBase category in CategoryRoot.Child)
                {
                    if (category.CategoryType != DataCategory.AttachmentDetail)
                    {
                        // The extended query is requested only when deep recovery is on and the
                        // device is rooted. A non-rooted deep recovery gets the normal query.
                        dataLoder.QueryData(category, _deviceRecoverParameter.IsDeepRecover && _deviceRecoverParameter.IsRooted);

                        if (category.CategoryType == DataCategory.Message)
                        {
                            LoadMessageAttachment(category);
                        }

                        CategoryLoadCompleted(category);
                    }
                }

                LoadDataFinished();
            }, "QueryDeviceData", error =>
            {
                LoadDataFinished();
            });
        }

        /// <summary>
        /// Walks the message tree (day groups, then chat items) and adds a new AttachmentDetail
        /// item for each chat marked as an attachment. Each new item shares the source's thumbnail
        /// and original data. ResetProperty always creates the AttachmentDetail node alongside
        /// Message, so the lookup finds it.
        /// </summary>
        private void LoadMessageAttachment(DataCategoryBase categoryBase)
        {
            var attachmentCategory = (DataCategoryBase)CategoryRoot.Child.FirstOrDefault(p => ((DataCategoryBase)p).CategoryType == DataCategory.AttachmentDetail);
            foreach (var chatDayGroup in categoryBase.Child)
            {
                foreach (var chatItem in chatDayGroup.Child)
                {
                    if (((DataChat)chatItem).IsAttachment)
                    {
                        var newData = new DataChat(DataCategory.AttachmentDetail)
                        {
                            Parent = attachmentCategory,
                            ThumbnailImage = ((DataChat)chatItem).ThumbnailImage,
                            OriginalData = ((DataItemBase)chatItem).OriginalData
                        };
                        attachmentCategory.Child.Add(newData);
                    }
                }
            }
            CategoryLoadCompleted(attachmentCategory);
        }

        /// <summary>
        /// Marks a category as loaded. ItemCount is the sum of GetTotalCount over its children, so
        /// nested groups are counted through their items. The checkbox is enabled only when that
        /// sum is above 0, so empty categories stay unselectable.
        /// </summary>
        private void CategoryLoadCompleted(DataCategoryBase categoryBase)
        {
            categoryBase.IsLoadingData = false;
            categoryBase.ItemCount = categoryBase.Child.Sum(p => p.GetTotalCount());
            categoryBase.IsCheckEnabled = categoryBase.ItemCount > 0;
            // Selection-change handlers are registered again after each category finishes, so
            // newly added items take part in selection tracking.
            RegistCategorySelectionChangeEvent();
        }

        /// <summary>
        /// Companion nodes are added right after their source category. For example, a selection of
        /// [Photo, Message] yields Photo, Message, AttachmentDetail. A selected WhatsAppDetail adds
        /// WhatsApp, and a selected LineDetail adds Line.
        /// </summary>
        protected override void ResetProperty()
        {
            base.ResetProperty();
            foreach (var category in _deviceRecoverParameter.SelectedCategorys)
            {
                CreateCategory(category.CategoryType);
                switch (category.CategoryType)
                {
                    case DataCategory.Message:
                        CreateCategory(DataCategory.AttachmentDetail);
                        break;
                    case DataCategory.WhatsAppDetail:
                        CreateCategory(DataCategory.WhatsApp);
                        break;
                    case DataCategory.LineDetail:
                        CreateCategory(DataCategory.Line);
                        break;
                }
            }
        }

        /// <summary>
        /// New categories start with checking disabled until CategoryLoadCompleted sees items. Each
        /// node goes into both the CategoryRoot tree and the flat CategoryItems list, which
        /// CheckCanContinue walks.
        /// </summary>
        private void CreateCategory(DataCategory dataCategory)
        {
            var newCategory = new DataCategoryBase(dataCategory);
            newCategory.IsCheckEnabled = false;
            newCategory.Parent = CategoryRoot;
            CategoryRoot.Child.Add(newCategory);
            CategoryItems.Add(newCategory);
        }

        #endregion

        #region Load data detail

        /// <summary>
        /// Picks the thumbnail loader by item type. Message and AttachmentDetail share the message
        /// loader because attachment items carry the message's original data. Types not listed get
        /// no thumbnail.
        /// </summary>
        protected override void OnLoadAttachment(DataItemBase data)
        {
            base.OnLoadAttachment(data);

            switch (data.ItemType)
            {
                case DataCategory.Photo:
                    LoadPhotoThumbnial((DataFileBase)data);
                    break;
                case DataCategory.Video:
                    LoadVideoThumbnial((DataFileBase)data);
                    break;
                case DataCategory.Message:
                case DataCategory.AttachmentDetail:
                    LoadMessageThumbnial((DataChat)data);
                    break;
                case DataCategory.LineDetail:
                    LoadLineThumbnial((DataChat)data);
                    break;
                case DataCategory.Line:
                    LoadLineThumbnial((DataFileBase)data);
                    break;
                case DataCategory.WhatsAppDetail:
                    LoadWhatsAppThumbnial((DataChat)data);
                    break;
                case DataCategory.WhatsApp:
                    LoadWhatsAppThumbnial((DataFileBase)data);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only items whose original data is an album photo are handled. The thumbnail is decoded
        /// on the calling thread, and only the finished bitmap is assigned on the main thread.
        /// </summary>
        private void LoadPhotoThumbnial(DataFileBase fileBase)
        {
            var photoItem = fileBase.OriginalData as SELLEVEXAlbum.Types.Photo;
            if (photoItem != null)
            {
                string boxedThumb = AndroidDeviceTool.Instance.GetThumbnial(_deviceRecoverParameter.DeviceNumber, photoItem);
                {
                    var tb = ImageHelper.GetBitmapSource(boxedThumb);
                    if (tb != null)
                    {
                        FunctionInvoke.InvokeByMainThread(() =>
                        {
                            fileBase.ThumbnailImage = tb;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the photo loader, for items whose original data is a media entry.
        /// </summary>
        private void LoadVideoThumbnial(DataFileBase fileBase)
        {
            var mediaItem = fileBase.OriginalData as SELLEVEXMedia;
            if (mediaItem != null)
            {
                string boxedThumb = AndroidDeviceTool.Instance.GetThumbnial(_deviceRecoverParameter.DeviceNumber, mediaItem);
                {
                    var tb = ImageHelper.GetBitmapSource(boxedThumb);
                    if (tb != null)
                    {
                        FunctionInvoke.InvokeByMainThread(() =>
                        {
                            fileBase.ThumbnailImage = tb;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Fetches a thumbnail for each attachment of the message. Every attachment that decodes
        /// overwrites both Img and ThumbnailImage, so a message with several attachments ends up
        /// showing one image, not all of them.
        /// </summary>
        private void LoadMessageThumbnial(DataChat fileBase)
        {
            var message = fileBase.OriginalData as IMBSMSChat.Types.Message;
            if (message != null)
            {
                if (message.Attachment.Count == 0)
                {
                    return;
                }

                foreach (var attachment in message.Attachment)
                {
                    string boxedThumb = AndroidDeviceTool.Instance.GetThumbnial(_deviceRecoverParameter.DeviceNumber, attachment);
                    {
                        var tb = ImageHelper.GetBitmapSource(boxedThumb);
                        if (tb != null)
                        {
                            FunctionInvoke.InvokeByMainThread(() =>
                            {
                                fileBase.Img = tb;
                                fileBase.ThumbnailImage = tb;
                            });
                        }
                    }
                }

            }
        }

        private void LoadLineThumbnial(DataChat fileBase)
        {
        }

        /// <summary>
        /// Unlike the photo and video loaders, the file is decoded inside the main-thread callback,
        /// at 110x110. A null result leaves the existing thumbnail unchanged.
        /// </summary>
        private void LoadLineThumbnial(DataFileBase fileBase)
        {
            string boxedThumb = AndroidDeviceTool.Instance.GetThumbnial(_deviceRecoverParameter.DeviceNumber, fileBase);
            {
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    var tb = ImageHelper.GetThumbnailFromFile(boxedThumb, 110, 110);
                    if (tb != null)
                    {
                        fileBase.ThumbnailImage = tb;
                    }
                });
            }
        }

        private void LoadWhatsAppThumbnial(DataChat fileBase)
        {
        }

        /// <summary>
        /// Same flow as the Line file loader: the thumbnail path is fetched on the calling thread,
        /// then decoded at 110x110 on the main thread.
        /// </summary>
        private void LoadWhatsAppThumbnial(DataFileBase fileBase)
        {
            string boxedThumb = AndroidDeviceTool.Instance.GetThumbnial(_deviceRecoverParameter.DeviceNumber, fileBase);
            FunctionInvoke.InvokeByMainThread(() =>
            {
                var tb = ImageHelper.GetThumbnailFromFile(boxedThumb, 110, 110);
                if (tb != null)
                {
                    fileBase.ThumbnailImage = tb;
                }
            });
        }
        #endregion

        #region Command

        /// <summary>
        /// While data is still loading, the user must confirm leaving, and answering no keeps the
        /// page. The target page depends on the entry point: the extract page when coming from
        /// extract, the category page for deep recovery, and the quick function select page
        /// otherwise.
        /// </summary>
        public override void OnGoBackEvent()
        {
            if (IsLoadingData && !OpenConfirmationWindow(GetResourceValue("PromptWindow_GoBack_OnScaning"), ConfirmWindowButtonType.YesNo))
            {
                return;
            }
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Instance_DeviceDisconnectedEvent;
            base.OnGoBackEvent();
            if (((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                AddNavigateParameter(NavigationParameter.Extract, ((RecoverModuleParameter)ModuleParameter).ExtractModuleParamwter);
                RequestNavigate("Extract_SwitchFunction", NavigationName.Extract_CYVIMEX);
                return;
            }
            if (_deviceRecoverParameter.IsDeepRecover)
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_CategoryPage);
            }
            else
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_QuickFunctionSelectPage);
            }
        }

        /// <summary>
        /// Uses the same confirmation as going back. Returning false blocks navigation home, and
        /// the disconnect handler is removed only when leaving is allowed.
        /// </summary>
        public override bool OnRequestCanGoHomeEvent()
        {
            if (IsLoadingData && !OpenConfirmationWindow(GetResourceValue("PromptWindow_GoBack_OnScaning"), ConfirmWindowButtonType.YesNo))
            {
                return false;
            }
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Instance_DeviceDisconnectedEvent;
            return base.OnRequestCanGoHomeEvent();
        }

        public override void SetSelectionTip()
        {
            base.SetSelectionTip();
            IsToDeviceEnabled = SelectedDeletedCount > 0;
        }
        /// <summary>
        /// Only deleted items can go back to the device. If only normal items are selected, a
        /// not-supported message ends the flow. If both kinds are selected, the user is warned that
        /// normal items will not transfer, and the flow continues.
        /// </summary>
        public override void OnCommandToDevice()
        {
            ((RecoverModuleParameter)ModuleParameter).IsToDevice = true;


            string tracking;

            // true collects only deleted items into SelectedData, and the method returns false
            // when none are selected.
            if (!CheckCanContinue(out tracking, true))
            {
                return;
            }

            if (((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                ModuleParameter.SubmitAction(EventCategory.Extract, EventAction.Recover, TrackingLableType.OperateType, "Click", tracking);
            }
            else
            {
                ModuleParameter.SubmitAction(EventAction.Recover, TrackingLableType.OperateType, "Click", tracking);
            }

            if (SelectedNormalCount > 0)
            {
                string deviceName = AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(_deviceRecoverParameter.DeviceNumber).DeviceInfo.deviceName;
                if (SelectedDeletedCount == 0)
                {
                    OpenConfirmationWindow(GetResourceValue("PromptWindow_Deep_SelectedNormalData_NotSupport").Format(deviceName), ConfirmWindowButtonType.OK);
                    return;
                }
                else
                {
                    OpenConfirmationWindow(GetResourceValue("PromptWindow_Deep_SelectedNormalData_NotTransfer").Format(deviceName), ConfirmWindowButtonType.OK);
                }
            }
            if (!((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                if (!CheckIsRegisted(((RecoverModuleParameter)ModuleParameter).FuntionType == FunctionType.Quick ? PageType.QRDataDisplayed : PageType.SRDataDisplayed, _deviceRecoverParameter.DeviceNumber, true))
                {
                    return;
                }
            }

            // Message recovery needs a second permission check, of type 1. Closing or failing that
            // dialog stops the flow before navigation.
            if (_deviceRecoverParameter.SelectedData.ContainsKey(DataCategory.Message))
            {
                AddDialogWindowParameter(DialogWindowParameter.AndroidCheckPermisionParameter, new AndroidPermissionParameter
                {
                    deviceNumber = _deviceRecoverParameter.DeviceNumber,
                    checkPermissionType = 1
                });
                if (!OpenDialogWindow(DialogWindowName.AndroidCheckPermissionWindow, "", true))
                {
                    return;
                }
            }

            if (((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                RequestNavigate("Extract_SwitchFunction", NavigationName.Recover_ExportSelectPage);
                return;
            }

            if (!((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                if (!CheckIsRegisted(((RecoverModuleParameter)ModuleParameter).FuntionType == FunctionType.Quick ? PageType.SRExportSelect : PageType.QRExportSelect))
                {
                    return;
                }
            }

            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_ExportSelectPage);
        }

        public override void OnCommandToTrash()
        {
        }

        /// <summary>
        /// Exports every checked item, deleted or not. From the extract module the settings window
        /// and navigation skip the registration check. Otherwise registration must pass before the
        /// settings window opens.
        /// </summary>
        public override void OnCommandToPC()
        {
            ((RecoverModuleParameter)ModuleParameter).IsToDevice = false;
            string tracking;
            if (!CheckCanContinue(out tracking, false))
            {
                return;
            }
            if (((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                OpenSettingWindow();
                ModuleParameter.SubmitAction(EventCategory.Extract, EventAction.ExportToComputer, TrackingLableType.OperateType, "Click", tracking);
                RequestNavigate("Extract_SwitchFunction", NavigationName.Recover_ExportSelectPage);
                return;
            }

            ModuleParameter.SubmitAction(EventAction.ExportToComputer, TrackingLableType.OperateType, "Click", tracking);

            if (!((RecoverModuleParameter)ModuleParameter).IsFromExtractModule)
            {
                if (!CheckIsRegisted(((RecoverModuleParameter)ModuleParameter).FuntionType == FunctionType.Quick ? PageType.SRExportSelect : PageType.QRExportSelect))
                {
                    return;
                }
            }
            OpenSettingWindow();
            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_ExportSelectPage);
        }

        /// <summary>
        /// 检测是否有选中项目，并属性当前整体选择项目
        /// </summary>
        /// <param name="trackingLable"></param>
        /// <returns></returns>
        bool CheckCanContinue(out string trackingLable, bool isDeleteData = false)
        {
            _deviceRecoverParameter.SelectedData.Clear();
            StringBuilder sb = new StringBuilder();
            foreach (var categoryItem in CategoryItems)
            {
                var selectedDatas = new List<object>();
                if (categoryItem.IsChecked != false)
                {
                    selectedDatas = categoryItem.GetSelectedItem(isDeleteData);
                    if (selectedDatas.Count > 0)
                    {
                        _deviceRecoverParameter.SelectedData.Add(categoryItem.CategoryType, selectedDatas);
                        sb.Append(string.Format("{0},", categoryItem.CategoryType));
                    }
                }

            }

            trackingLable = sb.Length > 0 ? sb.ToString().Remove(sb.Length - 1, 1) : string.Empty;

            // The result record is reset, then seeded with the total to process. In deleted mode
            // that total is SelectedDeletedCount. Otherwise it is the sum of checked counts over
            // all categories.
            ResultDataManager.ClearRecord();
            // 顯示已选择大小
            if (isDeleteData)
            {
                ResultDataManager.Instance.AddTotalCount(SelectedDeletedCount);
            }
            else
            {
                ResultDataManager.Instance.AddTotalCount(CategoryItems.Sum(p => p.GetCheckedCount(isDeleteData)));
            }

            return _deviceRecoverParameter.SelectedData.Count > 0;
        }

        #endregion
    }
}
