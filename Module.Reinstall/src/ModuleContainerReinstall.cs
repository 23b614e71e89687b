/*
 * Registers the six reinstall pages with their view models for Prism navigation, each under a
 * NavigationName key, and leaves the initialization step empty.
 */
using Prism.Ioc;

using Module.Base;

using Module.Reinstall.View;
using Module.Reinstall.ViewModel;

using Project.Enums.Control;

namespace Module.Reinstall
{
    public class ModuleContainerReinstall : ContainerBase
    {
        /// <summary>
        /// This name is passed as the target of every RequestNavigate call in the reinstall view
        /// models, and MainViewModel loads the home page into it.
        /// </summary>
        public const string REINSTALL_MAIN_VIEW = "Reinstall_MainView";

        public override void OnInitialized(IContainerProvider containerProvider)
        {

        }
        /// <summary>
        /// 注入全部图形网页
        /// </summary>
        public override void OnRegisterTypes()
        {
            // 注入重新安装系统首页
            RegisterForNavigation<MainView, MainViewModel>(NavigationName.ReinstallMainView);
            // 注入重新安装ROM主页面
            RegisterForNavigation<ReinstallHomeView, ReinstallHomeViewModel>(NavigationName.ReinstallHomeView);
            // 注入重新安装ROM提示页面
            RegisterForNavigation<AndroidNotConnectView, AndroidNotConnectViewModel>(NavigationName.ReinstallAndroidNotConnectView);
            // 注入重新安装ROM管理页面
            RegisterForNavigation<RomManagerView, RomManagerViewModel>(NavigationName.ReinstallRomManagerView);
            // 注入重新安装ROM升级中页面
            RegisterForNavigation<ReinstallFlashRomView, ReinstallFlashRomViewModel>(NavigationName.ReinstallFlashRomView);
            // 注入重新安装ROM升级完成页面
            RegisterForNavigation<ReinstallFlashRomCompleteView, ReinstallFlashRomCompleteViewModel>(NavigationName.ReinstallFlashRomCompleteView);
        }
    }
}
