/*
 * Guides the user through wiping the device in recovery mode. On navigation it shows the Home and
 * Back buttons, records tracking by brand, and shows the brand's wipe content. It also subscribes
 * to AndroidConnect's USB-connecting event. The first such event after each visit records the Next
 * action and navigates to the next region from GuideParameter. Leaving the page removes the
 * subscription.
 */
using Module.Base.Enums;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Service.Android.Connection;
using System.Windows;
using Utilities;

namespace Module.Base.ViewModel.CommonControl.Guide
{
    /// <summary>
    /// 引导Wipe
    /// </summary>
    public class WipeRecoveryViewModel : GuideViewModelBase
    {

        /// <summary>
        /// 帮助
        /// </summary>
        public DelegateCommand CommandHelp { get; set; }
        /// <summary>
        /// 引导Wipe
        /// </summary>
        public WipeRecoveryViewModel()
        {
            CommandHelp = new DelegateCommand(OnCommandHelp);

        }

        private void OnCommandHelp()
        {
            OpenDialogWindow(DialogWindowName.ExportSupportModels);
        }

        /// <summary>
        /// Limits the USB-triggered jump to once per visit; it is cleared in OnNavigatedTo.
        /// </summary>
        private bool _jumpNext;

        private void GoToGuideStep(BrandEnum brandEnum)
        {
            // The wipe content view reads this parameter. It carries the previous page and the
            // brand, so the content can match the device.
            AddNavigateParameter(NavigationParameter.StepGuide, new StepGuideParameter()
            {
                PreRegionName = GuideParameter.PreRegionName,
                PreNavigationName = GuideParameter.PreViewName,
                GuideEnum = GuideEnum.Wipe,
                BrandEnum = brandEnum,
            });

            RequestNavigate("Guide_Wipe_Content", NavigationName.ContentUrl);
        }

        private void OnNext()
        {
            ModuleParameter.SubmitAction(EventAction.WipeRecoveryNext
                , TrackingLableType.ByBrand
                , "Click"
                , GuideParameter.BrandEnum.ToString());


            RequestNavigate(GuideParameter.NextRegionName, GuideParameter.NextViewName);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            ModuleParameter.SubmitAction(EventAction.WipeRecoveryMode
                , TrackingLableType.Brand
                , GuideParameter.BrandEnum.ToString());
            // Cleared before subscribing, so the first USB event of this visit can navigate.
            _jumpNext = false;
            AndroidConnect.Instance.USBDeviceConnectingEvent += Instance_USBDeviceConnectingEvent;
            GoToGuideStep(GuideParameter.BrandEnum);
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            // Removes the subscription, so USB events after leaving no longer trigger navigation.
            AndroidConnect.Instance.USBDeviceConnectingEvent -= Instance_USBDeviceConnectingEvent;

        }

        private void Instance_USBDeviceConnectingEvent(Project.AndroidData.Connect.UsbDevice obj)
        {
            // 当页面改变触发改事件会导致相关问题，通过标识属性控制，只能第一次进来使用
            if (!_jumpNext)
            {
                _jumpNext = true;
                OnNext();
            }

        }

        public override void OnGoBackEvent()
        {
            OnBack();// 会根据恢复出厂下载成功后进行判断
        }

    }
}
