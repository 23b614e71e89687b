/*
 * Drives the shell's main window. Its commands handle loading, activation, feedback, menu items
 * and closing, and it turns Android connection events into opening or closing dialogs. Loading
 * does the following in order: navigates the main region to the home view with this view model
 * passed along, starts an update check, hooks the Android connection monitor, reads the
 * registration flag, wires and then fires the activation event, and may schedule promotion
 * windows. Several steps sleep on a background thread and then switch to the main thread for
 * config writes and windows. Dialog parameters are always added before the matching dialog is
 * opened.
 */
using Core.Tracing;
using Module.Base.Activity.Enum;
using Module.Base.Utilities;
using Module.Base.ViewModel.Module;
using Prism.Commands;
using Prism.Ioc;
using Prism.Modularity;
using Project.Enums.Control;
using Project.Events;
using Project.Events.EnableChanged;
using Service.Android.Connection;
using System;
using Utilities;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.TWeb;
using Utilities.ThreadInvoke;

namespace Project.Shell
{
    class MainWindowViewModel : ModuleBase
    {
        public DelegateCommand LoadedCommand { get; }

        public DelegateCommand ActivateCommand { get; }

        public DelegateCommand FeedBackCommand { get; }

        public DelegateCommand ClosingCommand { get; }

        public DelegateCommand<object> ItemsClickCommand { get; }

        /// <summary>
        /// Starts false and is set to true at the start of OnClosingCommand; nothing in this class
        /// sets it back.
        /// </summary>
        bool isClosing = false;
        public bool IsClosing
        {
            get { return isClosing; }
            set { SetProperty(ref isClosing, value); }
        }

        /// <summary>
        /// Set from the FeatureActivatedEvent handler to mirror GermanRG.IsRegister at the moment
        /// the event fires.
        /// </summary>
        bool _isActivatedHM = false;
        public bool isActivatedHM
        {
            get
            {
                return _isActivatedHM;
            }
            set { SetProperty(ref _isActivatedHM, value); }
        }

        /// <summary>
        /// Forced to true by every firing of FeatureActivatedEvent, whatever the registration flag
        /// holds.
        /// </summary>
        bool _isActivated = false;
        public bool isActivated
        {
            get
            {
                return _isActivated;
            }
            set { SetProperty(ref _isActivated, value); }
        }


        /// <summary>
        /// Starts false and changes only when an EnableChangedModel of type ForbidLanguage arrives.
        /// </summary>
        bool isSwitchLanguageEnable = false;
        public bool IsSwitchLanguageEnable
        {
            get
            {
                return isSwitchLanguageEnable;
            }
            set { SetProperty(ref isSwitchLanguageEnable, value); }
        }

        public MainWindowViewModel(IModuleCatalog module)
        {

            this.LoadedCommand = new DelegateCommand(OnLoaded);
            this.ActivateCommand = new DelegateCommand(OnActivate);
            this.FeedBackCommand = new DelegateCommand(OnFeedBack);
            this.ClosingCommand = new DelegateCommand(OnClosingCommand);
            this.ItemsClickCommand = new DelegateCommand<object>(OnItemsClickCommand);

            // The subscription lives as long as this view model, so language-switch state can
            // change at any time after construction.
            this.GetEvent<EnableChangedPublishEvent>().Subscribe(OnEnabledChangedEvent);

        }

        private void OnEnabledChangedEvent(EnableChangedModel obj)
        {
            // Events of every other changed type are ignored here.
            if (obj.ChangedType == EnableChangedType.ForbidLanguage)
            {
                IsSwitchLanguageEnable = obj.IsEnable;
            }
        }

        /// <summary>
        /// 关闭主界面
        /// </summary>
        private void OnClosingCommand()
        {
            IsClosing = true;

            // Records the close click together with the description of the page currently shown,
            // before any window is torn down.
            TracingUserAction.Instance.SubmitAction(Core.Tracing.Enum.EventCategory.click, Core.Tracing.Enum.EventAction.close, $"Page:{GetEnumDescription(CurrentNavigationName)}");

            ApplicationTool.ClearCachePath();

            // Closing is marshalled to the main thread because WPF windows may only be closed
            // there, and every open window of the application is closed, not just this one.
            FunctionInvoke.InvokeByMainThread(() =>
            {
                foreach (var item in System.Windows.Application.Current.Windows)
                {
                    System.Windows.Window close = item as System.Windows.Window;
                    if (close != null)
                        close.Close();
                }
            });

        }

        /// <summary>
        /// 激活按钮事件
        /// </summary>
        private void OnActivate()
        {
            // Home and any module name not matched below keep PageType.Index and the default
            // FunctionModel, so the dialog then gets no specific feature.
            PageType tttype = PageType.Index;
            FunctionModel tttFunctype = default(FunctionModel);
            switch (CurrentModuleName)
            {
                case Project.Enums.Control.NavigationName.Home:
                    tttype = PageType.Index;
                    break;
                case Project.Enums.Control.NavigationName.AndroidDataCopy:
                    tttype = PageType.AndroidDataCopyActivation;
                    tttFunctype = FunctionModel.AndroidDataCopy;
                    break;
                case Project.Enums.Control.NavigationName.ScreenMirroring:
                    tttype = PageType.ScreenMirroringActivation;
                    tttFunctype = FunctionModel.ScreenMirroring;
                    break;
                case Project.Enums.Control.NavigationName.FileExplorer:
                    tttype = PageType.FileExplorerActivation;
                    tttFunctype = FunctionModel.FileExplorer;
                    break;
                case Project.Enums.Control.NavigationName.ScreenRecorder:
                    tttype = PageType.ScreenRecorderActivation;
                    tttFunctype = FunctionModel.ScreenRecorder;
                    break;
                case Project.Enums.Control.NavigationName.ScreenCapture:
                    tttype = PageType.ScreenCaptureActivation;
                    tttFunctype = FunctionModel.ScreenCapture;
                    break;
                case Project.Enums.Control.NavigationName.Snapchat:
                    tttype = PageType.SnapchatRecoveryActivation;
                    tttFunctype = FunctionModel.SnapchatRecovery;
                    break;
                case Project.Enums.Control.NavigationName.DataExtractor:
                    tttype = PageType.DataExtractorActivation;
                    tttFunctype = FunctionModel.DataExtractor;
                    break;
            }
            // The buy URL is set first and the function model is added as a parameter, so both are
            // in place when the ActivationFeature dialog opens.
            Module.Base.Utilities.URLManager.Instance.SetBuyURL(tttype);
            AddDialogWindowParameter(DialogWindowParameter.FunctionModel, tttFunctype);
            OpenDialogWindowNew(DialogWindowName.ActivationFeature);
        }

        /// <summary>
        /// 反馈按钮事件
        /// </summary>
        private void OnFeedBack()
        {
            OpenDialogWindow(DialogWindowName.FeedBack);
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        private void OnLoaded()
        {
            // Writes the backing field directly, so no property-change notification is raised for
            // this reset.
            _isActivated = false;

            // The parameter is added before navigating so the home view receives this view model
            // along with the request.
            AddNavigateParameter(NavigationParameter.MainWindowModuleBase, this);
            RequestNavigate("Shell_MainView", NavigationName.Home);

            HandlingLoadedEvent();

            MonitorAndroidConnection();
            CheckRegister();

            // Subscribing must come before the publish in UpdateActivatedStutas, and CheckRegister
            // must already have stored the registration flag; otherwise the first publish would go
            // unseen or read a stale flag.
            UpdateBigActivateBtnStutas();
            UpdateActivatedStutas();

            CheckWindowOpen();

            // The helper returns a nullable bool. Null opens the promotion dialog with IsOver
            // true, true opens it with IsOver false, and false opens nothing.
            var isnew = Project.Shell.Utilities.CustomUpdateHelper.Instance.CheckShowBlackFri();
            
            Prism.Services.Dialogs.DialogParameters paramss = new Prism.Services.Dialogs.DialogParameters();
            
            if (isnew == null)
            {
                paramss.Add("IsCloseTitle", true);
                paramss.Add("IsOver", true);
                AddDialogWindowParameter(DialogWindowParameter.WindowParameters, paramss);
                OpenDialogWindowNew(DialogWindowName.SoonPromotion, "", false);
                return;
            }

            if (isnew == true)
            {
                paramss.Add("IsCloseTitle", true);
                paramss.Add("IsOver", false);
                AddDialogWindowParameter(DialogWindowParameter.WindowParameters, paramss);
                OpenDialogWindowNew(DialogWindowName.SoonPromotion, "", false);
                return;
            }


        }


        /// <summary>
        /// Shows the advertise window at most once per month value. For example, if the stored
        /// month is 3 and the current month is 4, the window is shown and 4 is stored; later
        /// launches while the month is 4 skip it.
        /// </summary>
        private void CheckWindowOpen()
        {
            int Memomonth = ConfigTool.Instance.GetValueOfSecondNode<int>(CRootKey.Promotion, CSecondNodeKey.PromotionMemoMonth);
            int currentmonth = DateTime.Now.Month;
            if (Memomonth != currentmonth)
            {
                FunctionInvoke.InvokeByThread(() =>
                {
                    // The short delay lets the main window finish loading before the advertise
                    // window is owned by it.
                    System.Threading.Thread.Sleep(1500);
                    FunctionInvoke.InvokeByMainThread(
                        () =>
                        {
                            // The current month is stored before the window is shown, so the
                            // window is not offered again this month even if showing it fails.
                            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.Promotion, CSecondNodeKey.PromotionMemoMonth, currentmonth, true);

                            Project.Shell.View.Window.UpdateAdvertiseWindow promotion = new Project.Shell.View.Window.UpdateAdvertiseWindow();
                            promotion.Owner = System.Windows.Application.Current.MainWindow;
                            promotion.Show();
                        });

                });
            }
        }

        public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

        }

        /// <summary>
        /// 更新大按钮
        /// </summary>
        private void UpdateBigActivateBtnStutas()
        {
            // Each call adds another handler; it is called once from OnLoaded, and the event
            // payload is ignored.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>().GetEvent<FeatureActivatedEvent>().Subscribe((info) =>
            {
                if (Module.Base.Activity.Utilities.GermanRG.IsRegister)
                {
                    isActivated = true;
                    isActivatedHM = true;
                }
                else
                {
                    isActivated = true;
                    isActivatedHM = false;
                }
            });
        }

        /// <summary>
        /// 更新激活状态
        /// </summary>
        private void UpdateActivatedStutas()
        {
            // Publishes with a null payload only to run the handler registered in
            // UpdateBigActivateBtnStutas with the current registration flag.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>().GetEvent<FeatureActivatedEvent>().Publish(null);
        }

        /// <summary>
        /// 检查Register
        /// </summary>
        private void CheckRegister()
        {
            // The flag is copied into the static GermanRG.IsRegister so the activation handler and
            // other code can read it without going back to config.
            bool isRegister = ConfigTool.Instance.GetValueOfSecondNode<bool>(CRootKey.IsRegister, CSecondNodeKey.IsRegister);

            Module.Base.Activity.Utilities.GermanRG.IsRegister = isRegister;

            if (isRegister)
            {
                FunctionInvoke.InvokeByThread(() =>
                {
                    // Waits three seconds off the UI thread before the check, then does the date
                    // work and opens dialogs on the main thread.
                    System.Threading.Thread.Sleep(3 * 1000);

                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        DateTime OfflineTime = new DateTime(2023, 10, 31, 23, 59, 59);

                        // If no web date is returned, the local clock is used instead, so the
                        // check still runs offline.
                        DateTime? time = Service.DllResSvrLibrary.Resister.RegisterTools.GetInstence().GetHttpWebDate(-1);

                        if (!time.HasValue)
                        {
                            time = DateTime.Now;
                        }

                        // Past the fixed cutoff, the RgisterQueryChange dialog is opened and then
                        // the main window is closed; otherwise the CheckUpdate dialog opens.
                        if (time > OfflineTime)
                        {
                            OpenDialogWindow(DialogWindowName.RgisterQueryChange, "", true);
                            System.Windows.Application.Current.MainWindow.Close();
                        }
                        else
                        {
                            OpenDialogWindow(DialogWindowName.CheckUpdate, "", true);
                        }
                    });

                });
            }
        }

        /// <summary>
        /// 检查服务器上的离线数据并执行
        /// </summary>
        private void CheckCommitData()
        {
            // Replays pending device records from the register service. The list may be null, in
            // which case nothing runs, and null entries are skipped.
            Service.DllResSvrLibrary.IRegisterService httpResquest = CommonServiceLocator.ServiceLocator.Current.GetInstance<Service.DllResSvrLibrary.IRegisterService>();
            var committask = httpResquest.GetCommitDeviceList();

            committask?.ForEach(i =>
            {
                if (i != null)
                {
                    // An entry is deleted only when the consume call returns 1, so any other
                    // result leaves it for a later attempt.
                    if (httpResquest.ConsumLocalRecoredDevice(i.Email, i.OrderID, i.deviceNumber, i.registerID, i.deviceName) == 1)
                    {
                        httpResquest.DeleteCommitData(i);
                    }
                }
            });
        }

        #region 更新Handling
        /// <summary>
        /// 事件处理
        /// </summary>
        void HandlingLoadedEvent()
        {
            // 检查更新
            CheckUpdate();
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        void CheckUpdate()
        {
            // Runs on a task so the update query does not block loading. The result is passed as
            // the UpdateInfo parameter before the CheckUpdate dialog opens.
            FunctionInvoke.InvokeByTaskFactory(() =>
            {
                var isCheckUpdate = Project.Shell.Utilities.UpdateConfig.AutoUpdate.Instance.QuerySoftwareUpate(true);

                if (isCheckUpdate.IsHasUpdate)
                {
                    AddDialogWindowParameter(DialogWindowParameter.UpdateInfo, isCheckUpdate);
                    OpenDialogWindow(DialogWindowName.CheckUpdate, "", true);
                }

            });
        }

        #endregion

        #region Item_Click Event

        private void OnItemsClickCommand(object obj)
        {
            // Matches the command parameter's string form against fixed names; any unmatched
            // string does nothing.
            switch (obj.ToString())
            {
                case "Language":
                    OpenDialogWindow(DialogWindowName.SwitchLanguage);
                    break;
                case "AboutWindow":
                    OpenDialogWindow(DialogWindowName.About);
                    break;
                case "Preferences":
                    OpenDialogWindow(DialogWindowName.Preferences);
                    break;
                case "CheckUpdate":
                    OpenDialogWindow(DialogWindowName.CheckUpdate);
                    break;
                case "CancelActivation_PreferencesActivate":
                    OpenDialogWindow(DialogWindowName.CancelActivation);
                    break;
                case "Exist":
                    // Shuts the whole application down; the null-conditional skips this when there
                    // is no current application.
                    System.Windows.Application.Current?.Shutdown();
                    break;
                case "FAQ":
                    // Each link is looked up by resource key before opening, so the address
                    // follows the current resources.
                    WebTool.OpenWebPage(GetResourceValue("URL_FAQ"));
                    break;
                case "Forum":
                    WebTool.OpenWebPage(GetResourceValue("URL_Forum"));
                    break;
                case "Online_Guide":
                    WebTool.OpenWebPage(GetResourceValue("URL_OnlineGuide"));
                    break;
                case "Facebook":
                    WebTool.OpenWebPage(GetResourceValue("URL_Facebook"));
                    break;
                case "Twitter":
                    WebTool.OpenWebPage(GetResourceValue("URL_Twitter"));
                    break;
                case "YouTube":
                    WebTool.OpenWebPage(GetResourceValue("URL_YouTube"));
                    break;
            }
        }
        #endregion


        private void MonitorAndroidConnection()
        {
            // All handlers are attached before MonitorConnection starts, so events raised once
            // monitoring begins reach them.
            AndroidConnect connect = AndroidConnect.Instance;
            connect.MonitorErrorEvent += Connect_MonitorErrorEvent;
            connect.DeviceConnectFailedEvent += Connect_DeviceConnectFailedEvent;
            connect.DeviceMessageEvent += Connect_DeviceMessageEvent;
            connect.DeviceConnectedEvent += Connect_DeviceConnectedEvent;
            connect.DeviceConnectingMessageEvent += Connect_DeviceConnectingMessageEvent;
            connect.MonitorConnection();
        }

        private void Connect_DeviceConnectingMessageEvent(AndroidData.Connect.Enums.ConnectMessageType arg1, AndroidData.Connect.AdbDevice arg2)
        {
            // The message type is ignored, and any connecting message is treated like a completed
            // connection.
            Connect_DeviceConnectedEvent(arg2);
        }

        private void Connect_DeviceConnectedEvent(AndroidData.Connect.AdbDevice obj)
        {
            // Removes the failure dialogs that an earlier failed or offline attempt may have left
            // open.
            Module.Base.Utilities.DialogWindowTool.Instance.CloseDialogWindow(DialogWindowName.ConnectFailedInfo);
            Module.Base.Utilities.DialogWindowTool.Instance.CloseDialogWindow(DialogWindowName.OfflineFailedInfo);
        }

        /// <summary>
        /// 设备断开
        /// </summary>
        private bool Connect_MonitorErrorEvent(AndroidData.Connect.Enums.MonitorErrorType arg)
        {

            // Returns true for every monitor error type without any other action.
            return true;
        }

        /// <summary>
        /// 连接设备出错
        /// </summary>
        private bool Connect_DeviceConnectFailedEvent(AndroidData.Connect.Enums.ConnectErrorType arg)
        {

            // When config says ADB connection failures are not handled, this returns false at once
            // and opens no dialog.
            if (!ConfigTool.Instance.IsHandleAdbConnect)
            {
                return false;
            }

            bool isHandled = false;

            switch (arg)
            {
                case AndroidData.Connect.Enums.ConnectErrorType.UsbNotOfAndroidDebug:
                    // Any open ConnectFailedInfo dialog is closed first, so repeated failures
                    // leave a single instance open.
                    Module.Base.Utilities.DialogWindowTool.Instance.CloseDialogWindow(DialogWindowName.ConnectFailedInfo);
                    OpenDialogWindow(DialogWindowName.ConnectFailedInfo, "", true);
                    break;
                case AndroidData.Connect.Enums.ConnectErrorType.Unauthorized:
                    OpenDialogWindow(DialogWindowName.AuthorizeFailedInfo, "", true);
                    break;
                case AndroidData.Connect.Enums.ConnectErrorType.Offline:
                    OpenDialogWindow(DialogWindowName.OfflineFailedInfo, "", true);
                    break;
                default:
                    break;
            }

            // isHandled is not changed in any branch, so this path returns false after any dialog
            // it opened.
            return isHandled;
        }

        private void Connect_DeviceMessageEvent(Core.AndroidConnect.New.AndroidWebSocket.AdWifiConnStatusCode obj)
        {
            switch (obj)
            {
                case Core.AndroidConnect.New.AndroidWebSocket.AdWifiConnStatusCode.NetworkDisabled:

                    break;
                case Core.AndroidConnect.New.AndroidWebSocket.AdWifiConnStatusCode.WifiConnected:

                    break;
                case Core.AndroidConnect.New.AndroidWebSocket.AdWifiConnStatusCode.WifiDisconnected:

                    break;
                case Core.AndroidConnect.New.AndroidWebSocket.AdWifiConnStatusCode.WebsocketDisconnected:

                    break;
            }
        }
    }
}

/*
 * YouTube
 * Twitter
 * Facebook
 * Online_Guide
 * FAQ
 * Forum
 * Exist
 * CancelActivation_PreferencesActivate 
 * CancelActivate
 * Preferences
 * CheckUpdate
 * Language
 * AboutWindow
 */
