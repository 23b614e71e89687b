/*
 * Guides the user into recovery mode. The subclass supplies the name of the guide view through
 * SetRecoveryGuideStep when the page is navigated to. CommandLoaded and GuideChangeCommand then
 * show that view in the content region, passing a StepGuideParameter built from the navigation's
 * GuideParameter. The OK command defers to the subclass's NextPage. OnNavigatedTo has to run
 * before the guide commands, because GoToGuideStep reads both GuideParameter and RecoeryContent.
 */
using Module.Base.Enums;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Utilities.Extensions;

namespace Module.Base.ViewModel.CommonControl.Guide
{
    /// <summary>
    /// 进入救援模式,引导用户进入引导模式
    /// </summary>
    public abstract class EnterRecoveryViewModel : GuideViewModelBase
    {
        /// <summary>
        /// 当前是否：wipe数据 及 关闭设备
        /// </summary>
        protected bool IsExtractModule;

        /// <summary>
        /// The guide variant shown last. It is default(OperateEnum) until a guide change sets it,
        /// and CommandLoaded reuses it.
        /// </summary>
        private OperateEnum _operateEnum; // 有Home键和无Home键恢复出厂
        private string recoeryContent;
        private bool isSamsung;

        /// <summary>
        /// 帮助
        /// </summary>
        public DelegateCommand CommandHelp { get; set; }

        /// <summary>
        /// 进入救援模式
        /// </summary>
        public EnterRecoveryViewModel()
        {
            CommandLoaded = new DelegateCommand(OnCommandLoaded);
            CommandOk = new DelegateCommand(OnCommandOk);
            GuideChangeCommand = new DelegateCommand<string>(OnGuideChange);
            CommandHelp = new DelegateCommand(OnCommandHelp);
        }

        private void OnCommandHelp()
        {
            OpenDialogWindow(DialogWindowName.ExportSupportModels);
        }

        /// <summary>
        /// 点击蓝框开始引导
        /// </summary>
        private void OnCommandLoaded()
        {
            // Shows the variant chosen last, so reloading the view keeps the user's choice.
            GoToGuideStep(_operateEnum);
        }

        /// <summary>
        /// 切换引导方式
        /// </summary>
        /// <param name="obj"></param>
        private void OnGuideChange(string obj)
        {
            // Only the exact text "WithoutHomeButton" selects the no-Home variant; any other
            // value, null included, selects With_Home.
            GoToGuideStep(obj == "WithoutHomeButton" ? OperateEnum.Without_Home : OperateEnum.With_Home);
        }

        /// <summary>
        /// 转到下载引导页（可切换）
        /// </summary>
        private void GoToGuideStep(OperateEnum operateEnum)
        {
            // 设置默认类型
            _operateEnum = operateEnum;

            // The step page reads this parameter. It carries the recovery guide type, the chosen
            // variant, the subclass's IsExtractModule flag, and the brand and previous page taken
            // from GuideParameter.
            AddNavigateParameter(NavigationParameter.StepGuide, new StepGuideParameter()
            {
                GuideEnum = GuideEnum.Recovery,
                OperateEnum = operateEnum,
                IsExtractModule = IsExtractModule,
                BrandEnum = GuideParameter.BrandEnum,
                PreNavigationName = GuideParameter.PreViewName,
                PreRegionName = GuideParameter.PreRegionName
            });

            // RecoeryContent holds the view name the subclass returned from SetRecoveryGuideStep;
            // that view is shown in the content region.
            RequestNavigate(RecoeryContent, NavigationName.ContentUrl);
        }

        /// <summary>
        /// 进入下一步
        /// </summary>
        public abstract void NextPage();

        /// <summary>
        /// 设置不同机型指引操作步骤
        /// </summary>
        /// <returns></returns>
        public abstract string SetRecoveryGuideStep();

        /// <summary>
        /// 点击确定下一次
        /// </summary>
        private void OnCommandOk()
        {
            NextPage();
        }

        /// <summary>
        /// 点击取消退出
        /// </summary>
        private void OnCommandCancel()
        {
        }

        /// <summary>
        /// 进入救援模式
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            // The subclass decides which guide view the content region shows. GoToGuideStep reads
            // the result later.
            RecoeryContent = SetRecoveryGuideStep();
            // Derived from the brand carried in this navigation's guide parameter.
            IsSamsung = GuideParameter.BrandEnum == BrandEnum.Samsung;
        }

        /// <summary>
        /// 返回上一级
        /// </summary>
        public override void OnGoBackEvent()
        {
            OnBack();// 会根据恢复出厂下载成功后进行判断
        }

        /// <summary>
        /// 页面加载完成
        /// </summary>
        public DelegateCommand CommandLoaded { get; }

        /// <summary>
        /// 下一步
        /// </summary>
        public DelegateCommand CommandOk { get; }

        /// <summary>
        /// 引导方式改变
        /// </summary>
        public DelegateCommand<string> GuideChangeCommand { get; }

        /// <summary>
        /// 引导的页面标识
        /// </summary>
        public string RecoeryContent
        {
            get { return recoeryContent; }
            set { SetProperty(ref recoeryContent, value); }
        }

        /// <summary>
        /// 当前是否为三星的手机
        /// </summary>
        public bool IsSamsung
        {
            get { return isSamsung; }
            set { SetProperty(ref isSamsung, value); }
        }
    }
}
