/*
 * Shows the messages, call logs and Wi-Fi configs from one Google Android backup of a chosen
 * device, and starts their transfer to a phone or to the PC. On navigation it builds one category
 * for each selected data type, under a root named after the device model. Each category then loads
 * on its own worker thread through the IGoogle service, and its display tree is built on the main
 * thread. As each load's completion callback runs, a shared counter goes up; when it reaches the
 * number of selected types, a tracking event is sent and LoadDataFinished runs. The two export
 * commands put the checked items into a dictionary keyed by category, store it on the shared
 * Google parameter and navigate to the transfer page.
 */
using Module.Base.Enums;
using Module.Base.Model;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.Model.Parameter;
using Module.Base.Model.Parameter.Dialog;
using Module.Base.Model.Parameter.Dialog.Permission;
using Module.Base.Utilities;
using Module.Base.ViewModel.CommonControl.DataDisplayed;
using Module.Extract.Enums;
using Module.Extract.Model;
using Module.Extract.Model.Google;
using Prism.Regions;
using Prism.Services.Dialogs;
using Project.AndroidData.Connect;
using Project.Enums;
using Project.Enums.Control;
using Project.Enums.Data;
using Project.Enums.SocialApp;
using Service.Google;
using Service.Google.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utilities;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.Converts;
using AndroidDevice = Core.Google.AndroidBackup.Models.DeviceModel;
using Utilities.ThreadInvoke;

namespace Module.Extract.ViewModel.GoogleBackup.AndroidBackup
{
    /// <summary>
    /// Every command handler uses the extract field, which is set only in OnNavigatedToNew, so
    /// these handlers assume the page has already been navigated to.
    /// </summary>
    public class AndroidBackupDeatilViewModel : DataDisplayedViewModel
    {
        /// <summary>
        /// Resolved from the service locator in the constructor; each of the three loaders calls
        /// GetGoogleData on it.
        /// </summary>
        private readonly IGoogle _goolgeRetore;
        ExtractModuleParameter extract;
        AndroidDevice androidDevice;
        /// <summary>
        /// These lists are replaced on every load. They are assigned on a worker thread and read by
        /// the main-thread lambda that the same loader queues afterwards.
        /// </summary>
        List<Core.Google.AndroidBackup.Models.Message> MessageData;
        List<Core.Google.AndroidBackup.Models.Call>    CallData;
        List<Core.Google.AndroidBackup.Models.WifiConfig> WifiConfigData;
        public AndroidBackupDeatilViewModel() : base()
        {
            DataDisplayedRegionName = CRegionName.Extract_DataDisplayed_AndroidBackup;
            _goolgeRetore = CommonServiceLocator.ServiceLocator.Current.GetInstance<IGoogle>();
        }

        public override void OnGoBackEvent()
        {
            // OnNavigatedToNew skips reloading while isBack is true, so the flag is cleared here
            // before going back to the device list.
            extract.googleParameter.isBack = false;
            this.RequestNavigate(CRegionName.Extract_SwitchFunction, NavigationName.GoogleAndroidDevice);
        }

        public override void OnCommandToDevice()
        {
            // If the registration check fails, the handler returns before any state is touched.
            if (!CheckIsRegisted(PageType.SocialApp_BackupAndReStore_Ios, ""))
            { return; }
            ResultDataManager.ClearRecord();
            DialogWindowResult win = OpenDialogWindowNew(DialogWindowName.Extract_SelectDevice, "");
            // The transfer type is set before the dialog result is read, so it stays set even when
            // the device dialog is cancelled.
            extract.googleParameter.transferType = TransferType.AndroidBackup_ToPhone;

            // On cancel nothing else happens: no device is stored and no navigation takes place.
            if (win.Result)
            {
                IDialogParameters result2 = win.Parameters;
                AdbDevice Device = result2.GetValue<AdbDevice>(DialogWindowParameter.AdbConnect.ToString());
                extract._currentDevice = Device;

                List<DataItemBase> Data = new List<DataItemBase>();
                Data.AddRange(GetSelectData(false));
                // An empty selection shows the disconnect tip with a single OK button and stops
                // before any transfer data is stored.
                if (Data.Count == 0)
                {
                    OpenConfirmationWindow(GetResourceValue("Samsung_Usb_Disconnect_Tip"), Project.Enums.Control.ConfirmWindow.ConfirmWindowButtonType.OK);
                    return;
                }

                // The dictionary always holds all three keys, even with empty lists, so the
                // indexers in the next check and the label building below always find their key.
                Dictionary<DataCategory, List<object>> dicData = new Dictionary<DataCategory, List<object>> {
                    { DataCategory.Message,Data.Where(j=>j.ItemType==DataCategory.Message).Select(j=>j.OriginalData).ToList()},
                    { DataCategory.CallLog,Data.Where(j=>j.ItemType==DataCategory.CallLog).Select(j=>j.OriginalData).ToList()},
                    { DataCategory.WiFi,Data.Where(j=>j.ItemType==DataCategory.WiFi).Select(j=>j.OriginalData).ToList()},
                };
                // The Android permission dialog opens only when messages or call logs are going to
                // the phone; a Wi-Fi-only transfer skips it.
                if (dicData[DataCategory.Message].Count() > 0 || dicData[DataCategory.CallLog].Count() > 0)
                {
                    var parameter = new AndroidPermissionParameter()
                    {
                        deviceNumber = Device.SerialNumber,
                        checkPermissionType = 1
                    };
                    AddDialogWindowParameter(DialogWindowParameter.AndroidPermissionType, parameter);
                    OpenDialogWindow(DialogWindowName.AndroidPermission, "");
                }
                extract.googleParameter.TransferData = dicData;
                string lable = "";
                // Only keys with a non-empty list are joined, each followed by a comma. For
                // example, with messages and Wi-Fi selected the label is built as "Message,WiFi,"
                // before the trailing comma is trimmed.
                dicData.Where(j => j.Value.Count > 0).Select(j => j.Key).ToList().ForEach(i => { lable = lable + i.ToString() + ","; });
                // With no non-empty list the label stays an empty string, and that empty value is
                // still stored and tracked.
                lable = lable.TrimEnd(',');
                extract.SelectedTypeString = lable;
                ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.AndroidToDevice, TrackingLableType.WithDevice, new object[] { "Click", lable });
                RequestNavigate(CRegionName.Extract_SwitchFunction, NavigationName.AndroidSwitch);
            }
        }

        public override void OnCommandToPC()
        {
            if (!CheckIsRegisted(PageType.SocialApp_BackupAndReStore_Android, ""))
            { return; }
            ResultDataManager.ClearRecord();

            // This config flag decides whether the export-path dialog is skipped.
            var str=ConfigTool.Instance.GetValueOfSecondNode<bool>(CRootKey.Global, CSecondNodeKey.IsMobileDetectedConnected);

            // Unlike the to-device path, no device is picked and an empty selection is not
            // rejected up front: the label and the tracking event are sent anyway, and only the
            // navigation below needs at least one non-empty list.
            extract.googleParameter.transferType = TransferType.AndroidBackup_ToPC;
            List<DataItemBase> Data = new List<DataItemBase>();
            Data.AddRange(GetSelectData(false));
            Dictionary<DataCategory, List<object>> dicData = new Dictionary<DataCategory, List<object>> {
                { DataCategory.Message,Data.Where(j=>j.ItemType==DataCategory.Message).Select(j=>j.OriginalData).ToList()},
                { DataCategory.CallLog,Data.Where(j=>j.ItemType==DataCategory.CallLog).Select(j=>j.OriginalData).ToList()},
                { DataCategory.WiFi,Data.Where(j=>j.ItemType==DataCategory.WiFi).Select(j=>j.OriginalData).ToList()}
            };
            extract.googleParameter.TransferData = dicData;
            string lable = "";
            dicData.Where(j => j.Value.Count > 0).Select(j => j.Key).ToList().ForEach(i => { lable = lable + i.ToString() + ","; });
            lable = lable.TrimEnd(',');
            extract.SelectedTypeString = lable;
            ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.AndroidToPc, TrackingLableType.WithDevice, new object[] { "Click", lable });
            if (dicData.Any(j => j.Value.Count > 0))
            {
                // When the flag is true the page navigates straight to the transfer page.
                // Otherwise the ExportPath dialog receives the category dictionary, and navigation
                // happens only if that dialog returns a true result.
                if (str)
                { 
                    RequestNavigate(CRegionName.Extract_SwitchFunction, NavigationName.AndroidSwitch); 
                }
                else
                {
                    DialogParameters parameters = new DialogParameters();
                    parameters.Add(DialogWindowParameter.ExportDataCategory.ToString(), dicData);
                    DialogWindowResult win1 = OpenDialogWindowNew(DialogWindowName.ExportPath, parameters);
                    if (win1.Result)
                    {
                        RequestNavigate(CRegionName.Extract_SwitchFunction, NavigationName.AndroidSwitch);
                    }
                }                    
            }
        }

        public override void OnItemsClickCommand(object obj)
        {
            base.OnItemsClickCommand(obj);
            // The clicked item's ToString() value is stored as the single-export format before
            // navigating to the transfer page.
            extract.googleParameter.singleExportDataFormat = obj.ToString();
            RequestNavigate(CRegionName.Extract_SwitchFunction, NavigationName.AndroidSwitch);
        }

        public override void OnNavigatedToNew(NavigationContext navigationContext)
        {
            // This is an explicit cast, so a ModuleParameter of another type throws
            // InvalidCastException here.
            extract = (ExtractModuleParameter)ModuleParameter;
            extract.NavigationBarVM.IsShowBackButton = true;
            extract.NavigationBarVM.IsBackButtonEnabled = true;
            androidDevice = extract.googleParameter.SelectAndroidDevice;
            IsShowToDevice = true;
            // When returning with isBack set, the existing categories and loaded data are kept and
            // no reload starts.
            if (extract.googleParameter.isBack) { return; }
            GetAndroidData();
        }

        protected override void OnSelectCategoryChanged(DataCategoryBase category)
        {
            base.OnSelectCategoryChanged(category);
            // Re-set after the base handler so the to-device button stays visible whatever
            // category is chosen.
            IsShowToDevice = true;
        }

        /// <summary>
        /// Counts finished load tasks. It is reset at the start of each load and raised atomically
        /// by onComplete from the worker threads.
        /// </summary>
        int _loadTaskCount = 0;
        private void GetAndroidData()
        {
            _loadTaskCount = 0;
            CreateCatogory();
            RegistCategorySelectionChangeEvent();
            // A load task starts only if a category of that type exists. Because categories come
            // from SelectTypeList, each selected supported type gets exactly one task.
            if (CategoryItems.Any(j => j.CategoryType == DataCategory.Message))
            {
                FunctionInvoke.InvokeByThread(() =>
                {
                    LoadMessageData();
                }, "LoadMessage", error =>
                {
                    System.Diagnostics.Trace.TraceError(@"Google loading contact data error:" + error);
                }, r =>
                {
                    onComplete();
                });
            }

            if (CategoryItems.Any(j => j.CategoryType == DataCategory.CallLog))
            {
                FunctionInvoke.InvokeByThread(() =>
                {
                    LoadCalllogData();
                }, "LoadCallLog", error =>
                {
                    System.Diagnostics.Trace.TraceError(@"Google loading contact data error:" + error);
                }, r =>
                {
                    onComplete();
                });
            }

            if (CategoryItems.Any(j => j.CategoryType == DataCategory.WiFi))
            {
                FunctionInvoke.InvokeByThread(() =>
                {
                    LoadWifiData();
                }, "LoadWifiData", error =>
                {
                    System.Diagnostics.Trace.TraceError(@"Google loading contact data error:" + error);
                }, r =>
                {
                    onComplete();
                });
            }
        }
        /// <summary>
        /// Each completion callback calls this. For example, with Message and WiFi selected, the
        /// first call leaves the count at 1 and the second brings it to 2, which equals
        /// SelectTypeList.Count(), so the tracking event and LoadDataFinished run.
        /// </summary>
        private void onComplete()
        {
            Interlocked.Increment(ref _loadTaskCount);
            if (_loadTaskCount == extract.googleParameter.SelectTypeList.Count())
            {
                ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.LoadData, TrackingLableType.GoogleBackup, new object[] { extract.SelectedTypeString });
                // LoadDataFinished is marshalled to the main thread because this method runs from
                // worker-thread callbacks.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    LoadDataFinished();
                });
            }
        }

        private void CreateCatogory()
        {
            // Clears earlier state so a reload does not keep categories from the previous device.
            ResetProperty();
            CategoryItems.Clear();
            CategoryRoot.CategoryName = extract.googleParameter.SelectAndroidDevice.Model;
            // Each selected type is added both to the flat CategoryItems list, which the loaders
            // search with First, and to the root's Child tree that is displayed.
            extract.googleParameter.SelectTypeList.ForEach(i =>
            {
                DataCategory dataType = TransferSupportType(i);
                DataCategoryBase cotegory = new DataCategoryBase(dataType, false);
                CategoryItems.Add(cotegory);
                cotegory.Parent = CategoryRoot;
                cotegory.ItemType = dataType;
                CategoryRoot.Child.Add(cotegory);
            });
        }

        private DataCategory TransferSupportType(DataType fileType)
        {
            // Any DataType not matched below falls through to default(DataCategory), the enum's
            // zero value.
            DataCategory dataType = default(DataCategory);
            switch (fileType)
            {
                case DataType.Message:
                    dataType = DataCategory.Message;
                    break;
                case DataType.CallLog:
                    dataType = DataCategory.CallLog;
                    break;
                case DataType.WiFi:
                    dataType = DataCategory.WiFi;
                    break;
            }
            return dataType;
        }

        private void LoadMessageData()
        {
            // First would throw if there were no Message category, but GetAndroidData starts this
            // loader only when one exists.
            DataCategoryBase MsgCategory = CategoryItems.First(j => j.CategoryType == DataCategory.Message);
            MessageData = _goolgeRetore.GetGoogleData<Core.Google.AndroidBackup.Models.Message>(GoogleDataTypeEnum.Message, "", extract.googleParameter.GoogleBankupUserinfo, androidDevice.DeviceID.ToString());

            // With no messages, only the loading flag is cleared; no main-thread work is queued
            // and the category keeps its empty child list.
            if (MessageData.Count == 0)
            {
                MsgCategory.IsLoadingData = false;
                return;
            }
            // Tree building is queued to the main thread because it changes bound collections.
            FunctionInvoke.InvokeByMainThread(() =>
            {
                // Messages are grouped by their first recipient, so each group becomes one
                // conversation row. Messages with an empty recipients list share one group.
                var item = from j in MessageData group j by j.recipients.FirstOrDefault();
                MsgCategory.Child.Clear();
                foreach (var itemdata in item)
                {
                    DataChat chatItem = new DataChat(DataCategory.Message);

                    // The conversation row uses its first message for the date, the title check
                    // and the preview body.
                    chatItem.ChatTimeString = ConvertDateTime.ConvertDateTimeAuto(itemdata.FirstOrDefault().date, 1970).ToString(@"MM-dd-yyyy");
                    chatItem.Title = string.IsNullOrEmpty(itemdata.FirstOrDefault().recipients.FirstOrDefault()) ? itemdata.FirstOrDefault().recipients.FirstOrDefault() : itemdata.Key;
                    chatItem.Descrition = itemdata.FirstOrDefault().body;
                    chatItem.Parent = MsgCategory;
                    MsgCategory.Child.Add(chatItem);
                    foreach (var dataitem in itemdata)
                    {
                        DataChat _chatMsg = new DataChat(DataCategory.Message);
                        _chatMsg.ChatTimeString = ConvertDateTime.ConvertDateTimeAuto(dataitem.date, 1970).ToString(@"MM-dd-yyyy HH:mm:ss");
                        _chatMsg.OriginalData = dataitem;
                        // Messages with type 2 are shown as sent by the device owner; every other
                        // type is shown as received.
                        _chatMsg.IsOneself = dataitem.type == 2;
                        _chatMsg.MsgText = dataitem.body;
                        _chatMsg.Parent = chatItem;
                        chatItem.Child.Add(_chatMsg);
                    }
                }
                // ItemCount counts conversations, not messages. For example, five messages to two
                // recipients give an ItemCount of 2.
                MsgCategory.ItemCount = MsgCategory.Child.Count();
                MsgCategory.IsLoadingData = false;
            });
        }

        private void LoadCalllogData()
        {
            DataCategoryBase CallCategory = CategoryItems.First(j => j.CategoryType == DataCategory.CallLog);
            CallData = _goolgeRetore.GetGoogleData<Core.Google.AndroidBackup.Models.Call>(GoogleDataTypeEnum.Call, "", extract.googleParameter.GoogleBankupUserinfo, androidDevice.DeviceID.ToString());
            if (CallData.Count == 0)
            {
                CallCategory.IsLoadingData = false;
                return;
            }
            FunctionInvoke.InvokeByMainThread(() =>
            {
                CallCategory.Child.Clear();

                // Calls are grouped by number. Each group becomes a parent row holding one child
                // row per call.
                foreach (var item in CallData.GroupBy(j => j.number).ToList())
                {

                    DataCallLog callItem = new DataCallLog();
                    callItem.PhoneNumber = item.Key;
                    callItem.Parent = CallCategory;
                    CallCategory.Child.Add(callItem);
                    foreach (var itemdata in item)
                    {
                        CallEnum callType = CallEnum.Missed;
                        // Type 1 maps to Incoming, 2 to Outgoing and 5 to Blocked; every other
                        // value keeps the Missed default.
                        switch (itemdata.type)
                        {
                            case 1:
                                callType = CallEnum.Incoming;
                                break;
                            case 2:
                                callType = CallEnum.Outgoing;
                                break;
                            case 5:
                                callType = CallEnum.Blocked;
                                break;
                        }
                        DataCallLog cartItem = new DataCallLog(callType, false);
                        cartItem.PhoneNumber = itemdata.number;
                        cartItem.DateTimeString = ConvertDateTime.ConvertDateTimeAuto(itemdata.date, 1970).ToString(@"MM-dd-yyyy");
                        // The duration is cast straight to uint for display.
                        cartItem.Duration = (uint)itemdata.duration;
                        cartItem.OriginalData = itemdata;
                        cartItem.Parent = callItem;
                        callItem.Child.Add(cartItem);
                    }
                }
                // ItemCount is the number of distinct numbers, not the number of calls.
                CallCategory.ItemCount = CallCategory.Child.Count();
                CallCategory.IsLoadingData = false;
            });
        }

        private void LoadWifiData()
        {
            DataCategoryBase WifiCategory = CategoryItems.First(j => j.CategoryType == DataCategory.WiFi);
            WifiConfigData = _goolgeRetore.GetGoogleData<Core.Google.AndroidBackup.Models.WifiConfig>(GoogleDataTypeEnum.WifiData, "", extract.googleParameter.GoogleBankupUserinfo, androidDevice.DeviceID.ToString());
            if (WifiConfigData.Count == 0)
            {
                WifiCategory.IsLoadingData = false;
                return;
            }

            FunctionInvoke.InvokeByMainThread(() =>
            {
                WifiCategory.Child.Clear();

                // Wi-Fi configs are not grouped; each config becomes one row showing its SSID and
                // pre-shared key.
                foreach (var item in WifiConfigData)
                {
                    DataWiFi wifiItem = new DataWiFi();
                    wifiItem.WiFiName = item.SSID;
                    wifiItem.RealPassword = item.PreSharedKey;
                    wifiItem.OriginalData = item;
                    wifiItem.Parent = WifiCategory;
                    // Every Wi-Fi row asks this page, through the handler below, whether the
                    // registration check passes.
                    wifiItem.CheckIsRegistedEvent += DataWiFi_CheckIsRegistedEvent;
                    WifiCategory.Child.Add(wifiItem);
                }
                WifiCategory.ItemCount = WifiCategory.Child.Count;
                WifiCategory.IsLoadingData = false;
            });
        }

        /// <summary>
        /// Returns the result of the registration check for the WhatsApp page type, which the Wi-Fi
        /// rows use as their answer.
        /// </summary>
        bool DataWiFi_CheckIsRegistedEvent()
        {
            return CheckIsRegisted(PageType.SocialApp_WhatsApp, "");
        }

        /// <summary>
        /// The override has an empty body, so the trash command has no effect on this page.
        /// </summary>
        public override void OnCommandToTrash()
        {
        }
    }
}
