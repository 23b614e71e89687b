/*
 * Hosts the reinstall flow inside a navigation bar. It creates the shared ReinstallModuleParameter
 * that every page reads, and points that parameter back at this bar so pages can toggle its
 * buttons. On load it sends the inner region to the home page. Back and home clicks are forwarded
 * to the current page through that parameter.
 */
using System;

using Module.Reinstall.Model;

using Module.Base.ViewModel.CommonControl;

namespace Module.Reinstall
{
    public class MainViewModel : NavigationBarViewModel
    {
        /// <summary>
        /// 命令登录加载时事件
        /// </summary>
        protected override void OnCommandLoaded()
        {
            base.OnCommandLoaded();
            // 导航到重新安装ROM首页
            AddNavigateParameter(Project.Enums.Control.NavigationParameter.ContentParameter, ModuleParameter);
            RequestNavigate(ModuleContainerReinstall.REINSTALL_MAIN_VIEW, Project.Enums.Control.NavigationName.ReinstallHomeView);
        }

        /// <summary>
        /// 导航全部导航参数完毕事件
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // NavigationBarVM = this lets later pages enable or disable the home and back buttons
            // on this bar.
            ReinstallModuleParameter parameter = new ReinstallModuleParameter() { NavigationBarVM = this };
            parameter.TrackingEventCategory = Core.Tracing.Enum.EventCategory.UpgradeOs;
            ModuleParameter = parameter;
            ModuleParameter.Feature = "35-006";
            IsShowHomeButton = true;
            IsHomeButtonEnabled = true;
            IsShowBackButton = false;
            TitleKey = "ModuleEntry_Reinstall_Title";
        }
        #region Navigation event

        protected override void OnCommandBack()
        {
            ModuleParameter.OnGoBackEvent();
        }

        protected override void OnCommandHome()
        {
            // Home navigation goes through only when the active page's OnRequestCanGoHomeEvent
            // returns true.
            if (ModuleParameter.OnRequestCanGoHomeEvent())
                base.OnCommandHome();
        }

        #endregion
    }
}
