using Module.DeviceVerify.Model;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using Resource.Utilities;
using Module.Base.ViewModel.Common.Inherit;
using Module.Base.Utilities;
using Core.Tracing.Enum;
using Service.iOSSupport.Model;

namespace Module.DeviceVerify.ViewModel
{
    /// <summary>
    ///     未连接页面的ViewModel
    /// </summary>
    internal class UnconnectViewModel : ModuleUnconnectViewModelBase<ParameterDeviceVerify>
    {
        #region 重写

        /// <summary>
        ///     重写：提示文本的资源键
        ///     中文：请用数据线将iPhone连接到电脑并保持解锁状态(联系人、消息、邮件、日历中的数据将被清空)
        ///     英文：Please connect your iPhone to computer using the cable and keep the handset unlocked. (Contacts, messages, emails and calendars data will be cleared)
        /// </summary>
        protected override string TipKey
        {
            get { return "iDevice_DeviceDisConnect_Tip1"; }
        }

        /// <summary>
        ///     重写：当设备连接时的操作
        /// </summary>
        /// <param name="device"></param>
        protected override void OnDeviceConnected(DeviceData device, bool isAdded)
        {
            base.OnDeviceConnected(device, isAdded);

            // Only a notice with isAdded true moves on. Any other notice leaves the page waiting.
            if (!isAdded)
            {
                return;
            }

            // Stored before navigating so the inspection page can read the device from the shared
            // parameter.
            ModuleParameter.Device = device;

            // 导航到 参数检测 页面
            RequestNavigate(RegionName.ModuleRegion, NavigationName.DeviceVerifyView);

            UserTracking.Submit(CurrentModule, EventAction.operatFunction, UserTracking.GetConnectedLable(true));
        }

        /// <summary>
        ///     重写：当设备进入DFU模式时的操作
        /// </summary>
        /// <param name="device"></param>
        protected override void OnDeviceDFUModeEnter(DeviceData device)
        {
            base.OnDeviceDFUModeEnter(device);

            // 导航到 检测 页面
            CheckDeviceModeIsSupport(device);
        }

        /// <summary>
        ///     重写：当设备进入Recovery模式时的操作
        /// </summary>
        /// <param name="device"></param>
        protected override void OnDeviceRecoveryModeEnter(DeviceData device)
        {
            base.OnDeviceRecoveryModeEnter(device);

            // 导航到 检测 页面
            CheckDeviceModeIsSupport(device);
        }

        /// <summary>
        ///     重写：当设备需要初始化时的操作
        /// </summary>
        /// <param name="device"></param>
        protected override bool OnNeedInitDevice(DeviceData device)
        {
            // These three handlers pass the window's result straight back to the base class,
            // identified by the device handle.
            return OpenInitDeviceWindow(device.DeviceHandle);
        }

        /// <summary>
        ///     重写：当设备需要验证密码时的操作
        /// </summary>
        /// <param name="device"></param>
        protected override bool OnNeedInputPasscode(DeviceData device)
        {
            return OpenInputPasscodeWindow(device.DeviceHandle);
        }

        /// <summary>
        ///     重写：当设备需要允许信任主机时的操作
        /// </summary>
        /// <param name="device"></param>
        protected override bool OnNeedTrust(DeviceData device)
        {
            return OpenTrustWindow(device.DeviceHandle);
        }

        /// <summary>
        ///     重写：单击返回按钮后要做的事
        /// </summary>
        protected override void OnGoBack()
        {
            base.OnGoBack();

            // After the base handling, Back always goes to the intro page with a backward
            // animation.
            RequestNavigate(RegionName.ModuleRegion, NavigationName.ModuleIntroduceView, NavigationAnimationType.NavigationBack);
        }

        #endregion 重写
    }
}
