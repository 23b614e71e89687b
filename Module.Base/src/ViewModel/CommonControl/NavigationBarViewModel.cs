/*
 * State and commands for the top navigation bar. Pages set its visibility and enabled flags,
 * through ModuleParameter.NavigationBarVM in the guide and completion view models. The title is
 * stored as a resource key and translated each time it is read. A language change raises a
 * property change so that bindings fetch the new text. Home navigates the main region to
 * Shell_MainView, while Back is left to subclasses.
 */
using Prism.Commands;
using Project.Enums.Control;
using Project.Events.Language;
using Utilities.Extensions;

namespace Module.Base.ViewModel.CommonControl
{
    /// <summary>
    /// 上方导航栏
    /// </summary>
    public abstract class NavigationBarViewModel : ViewModel.Module.ModuleBase
    {
        private string titleKey;
        private bool isHomeButtonEnabed;
        private bool isShowHomeButton;
        private bool isShowBackButton;
        private bool isBackButtonEnabled;

        /// <summary>
        /// 标题的字符
        /// </summary>
        public string TitleKey
        {
            // Returns the translated text for the stored key, not the key itself; the setter
            // stores the key.
            get { return GetResourceValue(titleKey); }
            set { SetProperty(ref titleKey, value); }
        }

        /// <summary>
        /// Home按钮是否处于禁用状态
        /// </summary>
        public bool IsHomeButtonEnabled
        {
            get { return isHomeButtonEnabed; }
            set { SetProperty(ref isHomeButtonEnabed, value); }
        }

        /// <summary>
        /// 是否需要显示Home按钮
        /// </summary>
        public bool IsShowHomeButton
        {
            get { return isShowHomeButton; }
            set { SetProperty(ref isShowHomeButton, value); }
        }

        /// <summary>
        /// 是否支持back命令
        /// </summary>
        public bool IsShowBackButton
        {
            get { return isShowBackButton; }
            set { SetProperty(ref isShowBackButton, value); }
        }

        /// <summary>
        /// back命令是否有效
        /// </summary>
        public bool IsBackButtonEnabled
        {
            get { return isBackButtonEnabled; }
            set { SetProperty(ref isBackButtonEnabled, value); }
        }

        /// <summary>
        /// 点击Home按钮
        /// </summary>
        public DelegateCommand CommandHome { get; }

        /// <summary>
        /// 点击Back按钮
        /// </summary>
        public DelegateCommand CommandBack { get; }

        /// <summary>
        /// 导航条加载完成
        /// </summary>
        public DelegateCommand CommandLoaded { get; }

        /// <summary>
        /// 上方导航栏
        /// </summary>
        public NavigationBarViewModel()
        {
            // Home starts hidden but enabled. Both back flags keep their default of false until a
            // page sets them.
            IsShowHomeButton = false;
            IsHomeButtonEnabled = true;
            CommandHome = new DelegateCommand(OnCommandHome);
            CommandBack = new DelegateCommand(OnCommandBack);
            CommandLoaded = new DelegateCommand(OnCommandLoaded);

            // Subscribed in the constructor, so every language change makes the title be read and
            // translated again.
            EventAggregator.GetEvent<LanguageChanged>().Subscribe(OnLanguageChanged);
        }

        /// <summary>
        /// 语言改变
        /// </summary>
        private void OnLanguageChanged()
        {
            // 多语言会被绑定，这里只需要刷新
            RaisePropertyChanged(nameof(TitleKey));
        }

        /// <summary>
        /// 点击Home按钮
        /// </summary>
        protected virtual void OnCommandHome()
        {
            // Shows Shell_MainView in the main region; subclasses may override this.
            RequestNavigate("Shell_MainView", NavigationName.MainRegion);
        }

        /// <summary>
        /// 点击Back按钮
        /// </summary>
        protected abstract void OnCommandBack();

        /// <summary>
        /// 导航条加载完成
        /// </summary>
        protected virtual void OnCommandLoaded()
        {
        }
    }
}
