/*
 * Entry view model for the device verification module. On load it creates a fresh shared parameter
 * object, registers it for navigation and opens the introduction view. Later pages in the module
 * read and fill the same parameter, such as the connected device.
 */
using Module.Base.ViewModel;
using Module.DeviceVerify.Model;
using Resource.Utilities;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using NavigationParameter = Project.Enums.Control.NavigationParameter;

namespace Module.DeviceVerify.ViewModel
{
    /// <summary>
    ///     机器检测模块的主视图模型
    /// </summary>
    internal class MainViewModel : Module.Base.ViewModel.Module.NavigationBase<ParameterDeviceVerify>
    {
        /// <summary>
        ///     重写：进入该模块的ViewModel时，先导航到模块的简介页面，然后根据连接情况再导航到相应页面
        /// </summary>
        protected override void OnLoaded()
        {
            ModuleParameter = new ParameterDeviceVerify();
            // The parameter is registered before RequestNavigate, so the introduction view
            // receives this instance when it is navigated to.
            AddNavigateParameter(NavigationParameter.ModuleParameter, ModuleParameter);
            RequestNavigate(RegionName.ModuleRegion, NavigationName.ModuleIntroduceView, NavigationAnimationType.None);
        }
    }
}
