/*
 * Drives the guide page shown while no Android device is connected. Its title follows the progress
 * of a connection attempt through AndroidConnect events. RegistEvent attaches every handler when
 * the page is navigated to, and UnregistEvent removes the same set when it is left. The abstract
 * OnDeviceConnected is attached directly to the connected event, so subclasses react to a
 * successful connection themselves. The Guide command opens one of the help dialogs, selected by
 * its text parameter, and records a support action for tracking first.
 */
using Core.Tracing;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.View.Animation;
using Prism.Commands;
using Prism.Regions;
using Project.AndroidData.Connect;
using Project.AndroidData.Connect.Enums;
using Project.Enums.Control;
using Service.Android.Connection;
using Utilities;

namespace Module.Base.ViewModel.CommonControl.Guide
{
    /// <summary>
    /// 设备未连接处理，适用于SwichFunction 和 ForgotPassword
    /// </summary>
    public abstract class DeviceNotConnectedViewModel : GuideViewModelBase
    {
        private string _disconnectTitle;
        private object animationControl;
        private bool _showSIMCard;

        /// <summary>
        /// 引导的标题
        /// </summary>
        public string DisconnectTitle
        {
            get { return _disconnectTitle; }
            set { SetProperty(ref _disconnectTitle, value); }
        }

        /// <summary>
        /// 显示的动画
        /// </summary>
        public object AnimationControl
        {
            get { return animationControl; }
            set { SetProperty(ref animationControl, value); }
        }

        /// <summary>
        /// 是否显示插入SIM卡
        /// </summary>
        public bool ShowSIMCard
        {
            get { return _showSIMCard; }
            set { SetProperty(ref _showSIMCard, value); }
        }

        /// <summary>
        /// 调转到相关步骤提示
        /// </summary>
        public DelegateCommand<object> CommandGuide { get; }

        /// <summary>
        /// 设备连接失败
        /// </summary>
        public DeviceNotConnectedViewModel()
        {
            // The command parameter chooses which help step opens; OnCommandGuide dispatches on
            // it.
            CommandGuide = new DelegateCommand<object>(OnCommandGuide);
        }

        /// <summary>
        /// 设备连接成功
        /// </summary>
        /// <param name="device"></param>
        public abstract void OnDeviceConnected(AdbDevice device);

        private void OnCommandGuide(object obj)
        {
            // The parameter is matched by its ToString text. Null, or any text other than the
            // three cases below, does nothing.
            switch (obj?.ToString())
            {
                case "Debug":
                    {
                        //Support details
                        TracingUserAction.Instance.SubmitAction(EventCategory.Support, "How to Turn on USB debug");
                        // Each case records its support action for tracking before opening its
                        // dialog or help.
                        OpenDialogWindow(DialogWindowName.EnableADB);
                        break;
                    }
                case "MTP":
                    {
                        //Support details
                        TracingUserAction.Instance.SubmitAction(EventCategory.Support, "Select the MTP/PTP");
                        OpenDialogWindow(DialogWindowName.MTPMode);
                        break;
                    }
                case "Help":
                    {
                        //Support details
                        TracingUserAction.Instance.SubmitAction(EventCategory.Support, "Still cannot be connected");
                        // Goes through the virtual OnGuideConnectHelp so that subclasses can
                        // replace what the last help option opens.
                        OnGuideConnectHelp();
                        break;
                    }
            }
        }

        /// <summary>
        /// 页面离开
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            // Removes every handler RegistEvent added. Without this, the AndroidConnect singleton
            // would keep updating this page and calling OnDeviceConnected after it is left, and
            // handlers would stack up on each return.
            UnregistEvent();
        }

        /// <summary>
        /// 页面加载完成
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            // Handlers are attached on every visit. RegistEvent also resets the title to the idle
            // text.
            RegistEvent();
            // A new animation view is created on each visit.
            AnimationControl = new AnimationNotConnectView();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegistEvent()
        {
            var connect = AndroidConnect.Instance;
            connect.DeviceConnectingEvent += Connection_DeviceConnectingEvent;
            connect.DeviceConnectingMessageEvent += Connection_DeviceConnectingMessageEvent;
            // The subclass's OnDeviceConnected is attached directly, so a connection reaches the
            // subclass as well as the tracking handler below.
            connect.DeviceConnectedEvent += OnDeviceConnected;
            connect.DeviceConnectedEvent += Connection_DeviceConnectedEvent;
            connect.DeviceConnectFailedEvent += Connection_DeviceConnectFailedEvent;
            connect.DeviceDisconnectedEvent += Connection_DeviceDisconnectedEvent;

            // Makes the title start as the idle text for the current ShowSIMCard value, replacing
            // any connecting message left from an earlier visit.
            ResetDisconnectTitle();
        }

        /// <summary>
        /// Android设备已连接
        /// </summary>
        /// <param name="obj"></param>
        private void Connection_DeviceConnectedEvent(AdbDevice obj)
        {
            TracingUserAction.Instance.SubmitAction(EventCategory.Support, "DC Android device connect");
        }

        /// <summary>
        /// 重置显示的提示标题
        /// </summary>
        private void ResetDisconnectTitle()
        {
            // ShowSIMCard selects the SIM-card form of the idle title. Setting ShowSIMCard alone
            // does not refresh the title until the next reset.
            if (ShowSIMCard)
            {
                DisconnectTitle = GetResourceValue("Extract_Sim_Connect_Title");
            }
            else
            {
                DisconnectTitle = GetResourceValue("Guide_AndroidNotConnect_Title");
            }
        }

        /// <summary>
        /// 设备断开连接
        /// </summary>
        /// <param name="obj"></param>
        private void Connection_DeviceDisconnectedEvent(AdbDevice obj)
        {
            // A disconnect returns the title to the idle text, replacing any connecting message.
            ResetDisconnectTitle();
        }

        /// <summary>
        /// 设备连接失败
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool Connection_DeviceConnectFailedEvent(ConnectErrorType arg)
        {
            // A failed connection also returns the title to the idle text, and the handler then
            // returns true to the code that raised the event.
            ResetDisconnectTitle();
            return true;
        }

        /// <summary>
        /// 取消事件注册
        /// </summary>
        private void UnregistEvent()
        {
            var connect = AndroidConnect.Instance;
            // Each removal mirrors an addition in RegistEvent. When an event is added there, a
            // matching removal must be added here.
            connect.DeviceConnectingEvent -= Connection_DeviceConnectingEvent;
            connect.DeviceConnectingMessageEvent -= Connection_DeviceConnectingMessageEvent;
            connect.DeviceConnectedEvent -= OnDeviceConnected;
            connect.DeviceConnectedEvent -= Connection_DeviceConnectedEvent;
            connect.DeviceConnectFailedEvent -= Connection_DeviceConnectFailedEvent;
            connect.DeviceDisconnectedEvent -= Connection_DeviceDisconnectedEvent;
        }

        /// <summary>
        /// 正在连接
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool Connection_DeviceConnectingEvent(AdbDevice arg)
        {
            // Shown when a connection attempt starts. Later stage messages from
            // DeviceConnectingMessageEvent may replace it.
            DisconnectTitle = GetResourceValue("Guide_AndroidNotConnect_Connecting");
            return true;
        }

        /// <summary>
        /// 正在连接提示
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void Connection_DeviceConnectingMessageEvent(ConnectMessageType arg1, AdbDevice arg2)
        {
            switch (arg1)
            {
                // The install stage and the launch stage each get their own title text.
                case ConnectMessageType.InstallMobileFileManager:
                    {
                        DisconnectTitle = GetResourceValue("Guide_AndroidNotConnect_Install_App");
                        break;
                    }
                case ConnectMessageType.PreparingMobileFileManager:
                    {
                        DisconnectTitle = GetResourceValue("Guide_AndroidNotConnect_Lauch_App");
                        break;
                    }
                // These three stages, and any message type not listed, leave the current title
                // unchanged.
                case ConnectMessageType.PreparingMobileFileManager_LAT:
                case ConnectMessageType.PreparingMobileFileManager_My_Galaxy:
                case ConnectMessageType.PreparingMobileFileManager_SamsungUsMatch:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// 提示的连接按钮
        /// </summary>
        public virtual void OnGuideConnectHelp()
        {
            // Default help action for the last help option; subclasses may override it.
            OpenDialogWindow(DialogWindowName.ExportSupportModels);
        }
    }
}
