/*
 * Drives a dialog that guides the user to connect an Android device. It shows progress tips while
 * connecting, and once a device is attached it shows a title and storage summary. DialogOpened
 * takes its starting state from the AndroidConnect singleton and subscribes to its connecting,
 * message, connected and disconnected events. DialogClosed unsubscribes the same handlers, so they
 * react only while the dialog is open. The handlers update bound properties such as IsConnect,
 * DisConnectTip, DisConnectObject, ConnectTitle and DeviceInfo. The start command closes the
 * dialog and hands back the current device; the guide command logs a tracing action and opens a
 * help dialog.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Core.Tracing;
using Core.Tracing.Enum;
using Module.Base.View.Animation;
using Prism.Commands;
using Prism.Services.Dialogs;
using Project.AndroidData.Connect;
using Project.AndroidData.Connect.Enums;
using Project.Enums.Control;
using Service.Android.Connection;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.UnitConversion;

namespace Module.Extract.ViewModel.GoogleBackup
{
    public class DeviceConnectionViewModel : Module.Base.ViewModel.DialogWindow.DialogWindowBase
    {
        /// <summary>
        /// Set when the dialog opens with a device already attached, or by the connected event; it
        /// is the value returned by the start command.
        /// </summary>
        protected AdbDevice _currentDevice;
        AndroidConnect connection;
        private ImageSource _deviceImg;
        public ImageSource DeviceImg
        {
            get => _deviceImg;
            set => SetProperty(ref _deviceImg, value);
        }

        private string _disconnectTitle;
        public string DisconnectTitle
        {
            get => _disconnectTitle;
            set => SetProperty(ref _disconnectTitle, value);
        }
        private bool _IsConnect;
        public bool IsConnect
        {
            get => _IsConnect;
            set => SetProperty(ref _IsConnect, value);
        }
        private string _ConnectTitle;
        public string ConnectTitle
        {
            get => _ConnectTitle;
            set => SetProperty(ref _ConnectTitle, value);
        }
        private string _DeviceInfo;
        public string DeviceInfo
        {
            get => _DeviceInfo;
            set => SetProperty(ref _DeviceInfo, value);
        }
        private string _ContentNext;
        public string ContentNext
        {
            get => _ContentNext;
            set => SetProperty(ref _ContentNext, value);
        }
        private string _DisConnectTip;
        public string DisConnectTip
        {
            get => _DisConnectTip;
            set => SetProperty(ref _DisConnectTip, value);
        }
        private object _DisConnectObject;
        public object DisConnectObject
        {
            get => _DisConnectObject;
            set => SetProperty(ref _DisConnectObject, value);
        }
        #region --Command--
        public DelegateCommand<object> CommandGuide { get; }
        public DelegateCommand CommandStart { get; }
        public DeviceConnectionViewModel()
        {
            CommandGuide = new DelegateCommand<object>(OnCommandGuide);
            CommandStart = new DelegateCommand(OnCommandStart);
        }
        private void OnCommandGuide(object obj)
        {
            // A null parameter gives a null name, which falls to the default case and does
            // nothing.
            string commandName = obj?.ToString();
            switch (commandName)
            {
                case "Help":
                    TracingUserAction.Instance.SubmitAction(EventCategory.ToolkitFollowSteps, "Still cannot be connected", "");

                    OnGuideConnectHelp();
                    break;
                case "Debug":
                    TracingUserAction.Instance.SubmitAction(EventCategory.ToolkitFollowSteps, "How to Turn on USB debug", "");
                    OpenDialogWindow(DialogWindowName.GuideOpenDebug);
                    break;
                case "MTP":
                    TracingUserAction.Instance.SubmitAction(EventCategory.ToolkitFollowSteps, "Select the MTP/PTP", "");
                    OpenDialogWindow(DialogWindowName.GuideSelectMTP);
                    break;
                default:
                    break;
            }
        }
        private void OnCommandStart()
        {
            // Closes through the base class and passes the current device as the dialog's result.
            CloseDialog(true, _currentDevice);
        }
        #endregion
        #region --Override Method--
        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);

            connection = AndroidConnect.Instance;
            // Handlers are attached before the initial state is read, so a connection arriving now
            // still raises OnDeviceConnected.
            RegistEvent();

            DisconnectTitle = GetResourceValue("Guide_AndroidNotConnect_Title");

            ContentNext = GetResourceValue("Button_Start");

            DisConnectObject = new AnimationNotConnectView();

            // Reads the state up front so a device that was already attached shows at once,
            // without waiting for a connected event.
            IsConnect = connection.IsHasDevice;
            if (connection.IsHasDevice)
            {
                _currentDevice = Service.Android.Device.AndroidDeviceTool.Instance.GetDeviceFromSerialNumber("");
                SetDeviceInfo();
            }
        }
        public override void DialogClosed()
        {
            base.DialogClosed();
            // Detaching here keeps the singleton from calling into this view model after the
            // dialog has closed.
            UnregistEvent();
        }
        #endregion
        #region --Method--
        void RegistEvent()
        {
            connection = AndroidConnect.Instance;
            connection.DeviceConnectingEvent += Connection_DeviceConnectingEvent;
            connection.DeviceConnectingMessageEvent += Connection_DeviceConnectingMessageEvent;
            connection.DeviceConnectedEvent += OnDeviceConnected;
            connection.DeviceDisconnectedEvent += Connection_DeviceDisconnectedEvent;

            DisConnectTip = GetResourceValue("Guide_AndroidNotConnect_Tip");
        }

        private void Connection_DeviceDisconnectedEvent(AdbDevice obj)
        {
            TracingUserAction.Instance.SubmitAction(EventCategory.ToolkitFollowSteps, "DC Android device connect", "Result:Success");

            DisConnectTip = GetResourceValue("Guide_AndroidNotConnect_Tip");

            // The not-connected animation is a WPF element, so it is built through
            // InvokeByMainThread rather than on the thread that raised the event.
            Utilities.ThreadInvoke.FunctionInvoke.InvokeByMainThread(new Action(() =>
            {
                DisConnectObject = new AnimationNotConnectView();
            }));
            IsConnect = false;
        }

        void OnDeviceConnected(AdbDevice obj)
        {
            IsConnect = true;
            _currentDevice = obj;
            SetDeviceInfo();
        }
        private void SetDeviceInfo()
        {
            // Fills the connected-title template with the device name.
            ConnectTitle = (GetResourceValue("Guide_AndroidConnected_Title")).StringFormat(_currentDevice.DeviceInfo.deviceName);

            // Uses the first storage entry whose kind is "SDCARD"; a null list or no match returns
            // with only the title set, so DeviceInfo keeps its previous text.
            var data = _currentDevice.DeviceInfo.storageDataList?.FirstOrDefault(t => t.storageKind == "SDCARD");

            if (data == null)
            {
                return;
            }

            UnitType standType = UnitType.GB;
            // Total capacity, converted by GetStorageStandard, with the chosen unit written after
            // it; standType is overwritten by the out argument.
            string standStr =$"{UnitTool.GetStorageStandard(data.totalSize, out standType)} {standType}";
            // Used space is total minus available, formatted to 2 decimals; for example, a total
            // of 64 and 20 available give 44 in the same units.
            var value = UnitTool.GetFileSizeString(data.totalSize - data.available, precision: 2);
            // Template arguments in order: Android version, used space, then total capacity.
            DeviceInfo = (GetResourceValue("Guide_AndroidConnected_Info")).StringFormat
                (_currentDevice.DeviceInfo?.androidVersion, value, standStr);

        }
        private void UnregistEvent()
        {
            // Re-reads the singleton so the handlers are removed from the same instance they were
            // added to; removing a handler that is not attached does nothing.
            connection = AndroidConnect.Instance;
            connection.DeviceConnectingEvent -= Connection_DeviceConnectingEvent;
            connection.DeviceConnectingMessageEvent -= Connection_DeviceConnectingMessageEvent;
            connection.DeviceConnectedEvent -= OnDeviceConnected;
            connection.DeviceDisconnectedEvent -= Connection_DeviceDisconnectedEvent;
        }

        /// <summary>
        /// Shows the connecting tip and always returns true.
        /// </summary>
        private bool Connection_DeviceConnectingEvent(AdbDevice arg)
        {
            DisConnectTip = GetResourceValue("Guide_AndroidNotConnect_Connecting");
            return true;
        }

        private void Connection_DeviceConnectingMessageEvent(ConnectMessageType arg1, AdbDevice arg2)
        {
            // Only the APK install and launch messages change the tip; any other message type
            // leaves it as it is.
            switch (arg1)
            {
                case ConnectMessageType.InstallApk:
                    DisConnectTip = GetResourceValue("Guide_AndroidNotConnect_Install_App");
                    break;
                case ConnectMessageType.LanuchApk:
                    DisConnectTip = GetResourceValue("Guide_AndroidNotConnect_Lauch_App");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 打开 --没有连接上 连接帮助弹窗
        /// </summary>
        public virtual void OnGuideConnectHelp()
        {
            // Virtual, so a derived view model can open a different help dialog in place of this
            // one.
            OpenDialogWindow(DialogWindowName.NoConnectHelp);
        }
        #endregion
    }

}
