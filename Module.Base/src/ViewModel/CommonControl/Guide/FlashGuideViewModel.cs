/*
 * Guides the user into flash or download mode before any device is connected. On navigation, the
 * next region in GuideParameter selects the guide content name and the tracking event.
 * CommandLoaded and GuideChangeCommand show that content in the content region, passing a
 * StepGuideParameter. The OK command records the click and then asks AndroidConnect whether a
 * device is in flash mode. It moves on to the next region only when one is; otherwise it shows a
 * tip. Back returns to the previous page stored in GuideParameter.
 */
using Module.Base.Enums;
using Core.Http;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Service.Android.Connection;
using Service.Export;
using System;
using Utilities;
using Utilities.AppTool;
using Utilities.Extensions;

namespace Module.Base.ViewModel.CommonControl.Guide
{
    /// <summary>
    /// 手机刷机引导，没有设备连接情况下
    /// </summary>
    public class FlashGuideViewModel : GuideViewModelBase
    {
        /// <summary>
        /// The guide variant chosen last, reused by CommandLoaded. It is default(OperateEnum) until
        /// a change is made.
        /// </summary>
        private OperateEnum _operateEnum;  // 有Home键和无Home键刷机
        /// <summary>
        /// Name of the view shown in the content region, chosen in OnNavigatedTo from the next
        /// region.
        /// </summary>
        private string _flashContent;//使用场景

        /// <summary>
        /// Result of the flash-mode check made on each OK click; reset to false on every visit.
        /// </summary>
        private bool IsEnterFlash;

        /// <summary>
        /// 帮助
        /// </summary>
        public DelegateCommand CommandHelp { get; set; }

        /// <summary>
        /// 下一步提示内容
        /// </summary>
        public string FlashContent
        {
            get { return _flashContent; }
            set { SetProperty(ref _flashContent, value); }
        }

        /// <summary>
        /// 手机刷机引导
        /// </summary>
        public FlashGuideViewModel()
        {
            CommandOk = new DelegateCommand(OnCommandOk);
            CommandCancel = new DelegateCommand(OnCommandCancel);
            CommandLoaded = new DelegateCommand(OnCommandLoaded);
            GuideChangeCommand = new DelegateCommand<string>(OnGuideChange);
            CommandHelp = new DelegateCommand(OnCommandHelp);
        }

        private void OnCommandHelp()
        {
            OpenDialogWindow(DialogWindowName.ExportSupportModels);
        }

        /// <summary>
        /// 切换引导方式
        /// </summary>
        /// <param name="obj"></param>
        private void OnGuideChange(string obj)
        {
            // Only these two exact texts switch the variant. Any other value leaves the current
            // guide as it is.
            switch (obj)
            {
                case "WithoutHomeButton":
                    {
                        GoToGuideStep(OperateEnum.Without_Home);
                        break;
                    }
                case "WithHomeButton":
                    {
                        GoToGuideStep(OperateEnum.With_Home);
                        break;
                    }
            }
        }

        /// <summary>
        /// 加载初始化
        /// </summary>
        protected void OnCommandLoaded()
        {
            // Shows the variant chosen last, so reloading the view keeps the user's choice.
            GoToGuideStep(_operateEnum);
        }

        /// <summary>
        /// 转到下载引导页（可切换）
        /// </summary>
        private void GoToGuideStep(OperateEnum operateEnum)
        {
            // 设置默认类型
            _operateEnum = operateEnum;

            StepGuideParameter navigatePara = new StepGuideParameter()
            {
                GuideEnum = GuideEnum.Download,
                OperateEnum = operateEnum,
                PreNavigationName = GuideParameter.PreViewName,
                PreRegionName = GuideParameter.PreRegionName
            };

            // IsExtractModule is true only when the previous region is exactly
            // "Extract_SwitchFunction"; the comparison is case-sensitive.
            if (GuideParameter.PreRegionName == "Extract_SwitchFunction")
            {
                navigatePara.IsExtractModule = true;
            }
            else
            {
                navigatePara.IsExtractModule = false;
            }

            AddNavigateParameter(NavigationParameter.StepGuide, navigatePara);

            // FlashContent is set in OnNavigatedTo, so this relies on the page having been
            // navigated to first.
            RequestNavigate(FlashContent, NavigationName.ContentUrl);
        }

        /// <summary>
        /// 点击确定
        /// </summary>
        private void OnCommandOk()
        {
            // Flash mode is checked at click time, not on navigation, so the device can be put
            // into that mode while the page is open.
            IsEnterFlash = AndroidConnect.Instance.IsFlashMode();

            // The tracking label depends on the next region, using the same three branches as
            // OnNavigatedTo. The click is recorded even when the check below blocks navigation.
            if (GuideParameter.NextRegionName == "Reinstall_MainView")
            {
                ModuleParameter.SubmitAction(EventAction.FlashGuideNext, TrackingLableType.ByWay, "Click", "Reinstall");
            }
            else if (GuideParameter.NextRegionName == "Repair_MainView")
            {
                ModuleParameter.SubmitAction(EventAction.FlashGuideNext, TrackingLableType.By, "Click");
            }
            else
            {
                ModuleParameter.SubmitAction(EventAction.FlashGuideNext
                    , TrackingLableType.ByType
                    , "Click"
                    , GuideParameter.SelectedCategoryString);
            }

            // Without a device in flash mode, the user gets a confirmation tip and stays on this
            // page.
            if (!IsEnterFlash)
            {
                OpenConfirmationWindow(GetResourceValue("Repair_Flash_Downloading_NotConnect_Tip"));
                return;
            }

            // Moves on to the destination carried in GuideParameter.
            RequestNavigate(GuideParameter.NextRegionName, GuideParameter.NextViewName);
        }

        /// <summary>
        /// 点击取消退出
        /// </summary>
        private void OnCommandCancel()
        {
        }

        /// <summary>
        /// 手机刷机引导
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;

            IsEnterFlash = false;

            // The next region chooses both the guide content and the mode tracking. For example,
            // "Repair_MainView" shows Guide_Flash_Content_Repair. Any region other than the two
            // named ones falls back to the download content, tagged with the selected category.
            if (GuideParameter.NextRegionName == "Reinstall_MainView")
            {
                FlashContent = "Guide_Flash_Content_Reinstall";

                ModuleParameter.SubmitAction(EventAction.FlashGuideMode, TrackingLableType.Way, "Reinstall");
            }
            else if (GuideParameter.NextRegionName == "Repair_MainView")
            {
                FlashContent = "Guide_Flash_Content_Repair";

                ModuleParameter.SubmitAction(EventAction.FlashGuideMode);
            }
            else
            {
                FlashContent = "Guide_Flash_Content_Download";
                ModuleParameter.SubmitAction(EventAction.FlashGuideMode, TrackingLableType.Type, GuideParameter.SelectedCategoryString);
            }
        }

        /// <summary>
        /// 手机刷机引导
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// 返回上一级
        /// </summary>
        public override void OnGoBackEvent()
        {
            // Navigates back to the page recorded in GuideParameter before running the base back
            // handling.
            RequestNavigate(GuideParameter.PreRegionName, GuideParameter.PreViewName);
            base.OnGoBackEvent();
        }

        /// <summary>
        /// 下一步
        /// </summary>
        public DelegateCommand CommandOk { get; }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public DelegateCommand CommandCancel { get; }

        /// <summary>
        /// 页面加载完成
        /// </summary>
        public DelegateCommand CommandLoaded { get; }

        /// <summary>
        /// 引导方式改变
        /// </summary>
        public DelegateCommand<string> GuideChangeCommand { get; }
    }
}
