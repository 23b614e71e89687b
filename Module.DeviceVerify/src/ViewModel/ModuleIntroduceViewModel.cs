/*
 * Drives the module's introduction page. It supplies the resource keys for the title, subtitle,
 * button text and image, plus three description entries. When the page is entered it sets the
 * navigation bar title. When the start button is clicked it reads the currently connected device
 * and stores it in the shared parameter. It then goes to the verification view if that device
 * passes the support check, or to the not-connected view if no device is present.
 */
using Module.DeviceVerify.Model;

namespace Module.DeviceVerify.ViewModel
{
    /// <summary>
    ///     检测模块简介页面的ViewModel
    /// </summary>
    internal class ModuleIntroduceViewModel : Base.ViewModel.Common.Inherit.ModuleDescriptionViewModelBase<ParameterDeviceVerify>
    {
        #region 重写

        /// <summary>
        ///     重写：标题的资源键
        ///     中文：机器检测
        ///     英文：Machine inspection
        /// </summary>
        protected override string TitleKey
        {
            // Overrides return fixed resource keys, and the base class resolves them into display
            // text.
            get { return "inspection_disconnect_Title"; }
        }

        /// <summary>
        ///     重写：描述节点的子标题的资源键
        ///     中文：首先，用数据线将iPhone登和计算机连接。初始化引导将带您完成检测过程。
        ///     英文：/
        /// </summary>
        protected override string NodeKey
        {
            get { return "inspection_disconnect_subTitle"; }
        }

        /// <summary>
        ///     重写：按钮文本的资源键
        /// </summary>
        protected override string ButtonTextKey
        {
            get { return "inspection_disconnect_inspectionButton"; }
        }

        /// <summary>
        ///     重写：功能图片的资源键
        /// </summary>
        protected override string FunctionImageKey
        {
            get { return "HomePage_iDevice"; }
        }

        /// <summary>
        ///     重写：创建描述节点列表
        /// </summary>
        protected override System.Collections.Generic.List<Base.ViewModel.Common.Inherit.DescriptionNodeModel>
            CreateDescriptionNodes()
        {
            // The list order sets the order the three entries are shown on the page.
            return new System.Collections.Generic.List<Base.ViewModel.Common.Inherit.DescriptionNodeModel>()
            {
                // 基本信息检测 获取此设备的型号、容量等基本信息。
                new Base.ViewModel.Common.Inherit.DescriptionNodeModel("inspection_disconnect_des1"),
                // 验证保修服务 查看您的设备是否仍在官方保修服务期限内。
                new Base.ViewModel.Common.Inherit.DescriptionNodeModel("inspection_disconnect_des2"),
                // 硬件功能检测 检测设备硬件的各个功能是否正常。
                new Base.ViewModel.Common.Inherit.DescriptionNodeModel("inspection_disconnect_des3"),
            };
        }

        /// <summary>
        ///     重写：进入视图时的处理
        /// </summary>
        protected override void OnEnterView(Prism.Regions.NavigationContext navigationContext)
        {
            // The base method runs first, then the title is set on the shared parameter's
            // navigation bar so it replaces any title from earlier steps.
            base.OnEnterView(navigationContext);

            ModuleParameter.NavigationBarProperty.Title = GetResourceStringValue("MainButton_VerificationDevice_Title");
        }

        /// <summary>
        ///     重写：点击开始检测按钮时要做的事情
        /// </summary>
        protected override void OnClickNext()
        {
            // The device is read at click time, so reaching this page with no device connected is
            // not blocked earlier.
            var connectedDevice = Service.iOSSupport.DeviceManager.Instance().GetCurrentDevice();

            // The result is stored even when it is null, which clears any device kept from an
            // earlier visit.
            ModuleParameter.Device = connectedDevice;

            if (ModuleParameter.Device != null)
            {
                // Usage tracking is submitted only when a device is present.
                Base.Utilities.UserTracking.Submit(CurrentModule, Core.Tracing.Enum.EventAction.operatFunction,
                    Base.Utilities.UserTracking.GetConnectedLable(false));
            }

            // 如果没连接则跳转到未连接页面
            if (connectedDevice != null)
            {
                // When the support check returns false, this method does not navigate, so the page
                // stays as it is.
                if (CheckDeviceModeIsSupport(connectedDevice))
                {
                    // 导航到检测页面
                    RequestNavigate(Project.Structure.SEnum.RegionName.ModuleRegion, Project.Enums.Control.NavigationName.DeviceVerifyView,
                        Project.Structure.SEnum.NavigationAnimationType.NavigationForward);
                }
            }
            else
            {
                // With no device connected, the user is sent to the not-connected page. That page
                // takes over once a device is attached.
                RequestNavigate(Project.Structure.SEnum.RegionName.ModuleRegion, Project.Enums.Control.NavigationName.UnconnectView,
                    Project.Structure.SEnum.NavigationAnimationType.NavigationForward);
            }
        }

        #endregion 重写
    }
}
