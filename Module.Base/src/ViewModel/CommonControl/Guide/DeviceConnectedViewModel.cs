/*
 * Backs the guide page shown once an Android device is connected. On navigation it looks the
 * device up through AndroidDeviceTool, builds the title and storage summary from its DeviceInfo,
 * and listens for AndroidConnect disconnects until the page is left. Disconnects are filtered by
 * the current device's serial number and passed to the subclass through OnDeviceDisconnect. The
 * Start command reaches the subclass's OnCommandNext only when a device was found. The
 * subscription made in OnNavigatedTo is removed in OnNavigatedFrom, so the two must stay matched.
 */
using Module.Base.Model.Parameter;
using Prism.Commands;
using Prism.Regions;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Service.Android.Connection;
using Service.Android.Device;
using System.Linq;
using System.Windows.Media;
using Utilities;
using Utilities.Extensions;
using Utilities.UnitConversion;
using Utilities.WPF.UI;

namespace Module.Base.ViewModel.CommonControl.Guide
{
    /// <summary>
    /// 设备连接完成
    /// </summary>
    public abstract class DeviceConnectedViewModel : GuideViewModelBase
    {
        /// <summary>
        /// 当前设备
        /// </summary>
        protected AdbDevice _currentDevice;

        private ImageSource _deviceImg;
        private string _connectTitle;
        private string contentNext;
        private string _deviceInfo;
        private bool _IsConnect;

        /// <summary>
        /// 图片
        /// </summary>
        public ImageSource DeviceImg
        {
            get { return _deviceImg; }
            set { SetProperty(ref _deviceImg, value); }
        }

        /// <summary>
        /// 连接的标题
        /// </summary>
        public string ConnectTitle
        {
            get { return _connectTitle; }
            set { SetProperty(ref _connectTitle, value); }
        }

        /// <summary>
        /// 下一步提示内容
        /// </summary>
        public string ContentNext
        {
            get { return contentNext; }
            set { SetProperty(ref contentNext, value); }
        }

        /// <summary>
        /// 设备的信息
        /// </summary>
        public string DeviceInfo
        {
            get { return _deviceInfo; }
            set { SetProperty(ref _deviceInfo, value); }
        }

        /// <summary>
        /// 设备是否连接成功，控制是否允许点击下一步，防止权限问题导致的闪退
        /// </summary>
        public bool IsConnect
        {
            get { return _IsConnect; }
            set { SetProperty(ref _IsConnect, value); }
        }

        /// <summary>
        /// 开始点击
        /// </summary>
        public DelegateCommand CommandStart { get; }

        /// <summary>
        /// 设备连接成功
        /// </summary>
        public DeviceConnectedViewModel()
        {
            // Start goes through OnCommandNextClick, which checks the device before calling into
            // the subclass.
            CommandStart = new DelegateCommand(OnCommandNextClick);
        }

        /// <summary>
        /// 离开页面事件
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            // Removes the handler added in OnNavigatedTo. Without this, the singleton's event
            // would keep calling this page after it is left, and each new visit would add another
            // copy.
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Instance_DeviceDisconnectedEvent;
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // The device is looked up again on every visit, so _currentDevice always reflects the
            // latest lookup.
            _currentDevice = AndroidDeviceTool.Instance.GetDeviceFromSerialNumber("");
            // Subscribed only after _currentDevice is assigned, because the handler compares each
            // disconnect against its serial number.
            AndroidConnect.Instance.DeviceDisconnectedEvent += Instance_DeviceDisconnectedEvent;

            ContentNext = GetResourceValue("Button_Start");
            // The resource text is a format string, and its placeholder receives the device name.
            ConnectTitle = GetResourceValue("Guide_AndroidConnected_Title").Format(_currentDevice.DeviceInfo.deviceName);

            // Runs after _currentDevice is set. If there is no SD card storage entry, it returns
            // early and DeviceInfo keeps its previous value.
            SetDeviceInfo();
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
        }

        /// <summary>
        /// 设置设备的信息
        /// </summary>
        private void SetDeviceInfo()
        {
            // Only the first storage entry whose kind is exactly "SDCARD" is used. A missing
            // DeviceInfo or storage list gives null through the ?. chain, which ends the method.
            var data = _currentDevice.DeviceInfo?.storageDataList?.FirstOrDefault(t => t.storageKind == "SDCARD");
            if (data == null)
            {
                return;
            }
            // The GB start value is replaced by the out argument of GetStorageStandard.
            UnitType unitType = UnitType.GB;
            // Capacity is the standardized number followed by the unit chosen for it, joined by a
            // space.
            string capacity = $"{UnitTool.GetStorageStandard(data.totalSize, out unitType)} {unitType}";
            // The value stored as available is totalSize minus the available field, which is the
            // space in use. With totalSize worth 64 GB and available worth 20 GB, 44 GB worth of
            // bytes is formatted here.
            string available = UnitTool.GetFileSizeString(data.totalSize - data.available);
            // The placeholders receive, in order, the Android version, the used-space text and the
            // capacity text.
            DeviceInfo = GetResourceValue("Guide_AndroidConnected_Info").Format(_currentDevice.DeviceInfo?.androidVersion, available, capacity);
        }

        /// <summary>
        /// 设备断开
        /// </summary>
        /// <param name="obj"></param>
        private void Instance_DeviceDisconnectedEvent(AdbDevice obj)
        {
            // Only a disconnect whose serial matches the current device, ignoring case, reaches
            // the subclass; other devices going away are ignored.
            if (obj.SerialNumber.EqualsIgnoreCase(_currentDevice.SerialNumber))
            {
                OnDeviceDisconnect(obj);
            }
        }

        /// <summary>
        /// 点击下一步
        /// </summary>
        public void OnCommandNextClick()
        {
            if (_currentDevice is not null)
            {
                OnCommandNext();
            }
            else
            {
                // In this branch _currentDevice is null, so the ?. keeps the message from throwing
                // and leaves the name in it empty. OnDeviceDisconnect then receives null.
                this.WriteWarning($"device <{_currentDevice?.DeviceInfo.deviceName}> is not available while click next");
                OnDeviceDisconnect(_currentDevice);
            }
        }

        /// <summary>
        /// 点击开始
        /// </summary>
        public abstract void OnCommandNext();

        /// <summary>
        /// 设备断开连接的处理
        /// </summary>
        /// <param name="device"></param>
        public abstract void OnDeviceDisconnect(AdbDevice device);
    }
}
