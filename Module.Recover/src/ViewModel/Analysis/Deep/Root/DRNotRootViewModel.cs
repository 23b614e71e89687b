/*
 * Shows the page for a device found not rooted. It displays four explanatory tips, the first with
 * a clickable part that opens a web page about rooting. It also offers a quick scan without root
 * or continuing toward the root tip. While the page is shown it listens for device disconnects and
 * goes back if the chosen device drops out. Going back lands on the connected-device guide or the
 * connect tip, depending on whether any device is still present.
 */
using Module.Base.Model.Parameter;
using Module.Recover.Model;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Prism.Commands;
using Prism.Regions;
using Service.Android.Connection;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Utilities.WPF.UI;
using Core.Tracing.Enum;
using Utilities.TWeb;

namespace Module.Recover.ViewModel.Analysis.Deep.Root
{
    class DRNotRootViewModel : DRRootProcessViewModelBase
    {
        /// <summary>
        /// Rebuilt on every navigation to the page; each entry wraps one TextBlock.
        /// </summary>
        public List<DRNotRootTip> NotRootTips {set;get;}
        public DelegateCommand CommandDeepScan { private set; get; }
        public DelegateCommand CommandQuickScan { private set; get; }

        /// <summary>
        /// Cast of ModuleParameter, assigned in OnNavigatedTo. The command handlers and the
        /// disconnect handler read it, so they depend on navigation having happened first.
        /// </summary>
        RecoverModuleParameter _parameter;

        public DRNotRootViewModel()
        {
            this.NotRootTips = new List<DRNotRootTip>();
            CommandDeepScan = new DelegateCommand(OnCommandDeepScan);
            CommandQuickScan = new DelegateCommand(OnCommandQuickScan);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            this.ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            this.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            this.ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            this.ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            CreateNotRootTip();
            // Subscribed here and removed in OnNavigatedFrom, so the handler is attached only
            // between arriving at and leaving this page.
            AndroidConnect.Instance.DeviceDisconnectedEvent += Instance_DeviceDisconnectedEvent;
            _parameter = (RecoverModuleParameter)this.ModuleParameter;
            ModuleParameter.SubmitAction(EventAction.DRRootGuideLoaded, TrackingLableType.DataCategory, new object[] { _parameter.TrackingSelectedCategoryString });
        }
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Instance_DeviceDisconnectedEvent;
            base.OnNavigatedFrom(navigationContext);
        }
        private void Instance_DeviceDisconnectedEvent(AdbDevice obj)
        {
            // Only a disconnect of the device chosen for recovery sends the user back; other
            // devices are ignored.
            if (obj.SerialNumber.Equals(_parameter.DeviceRecoverParameter.DeviceNumber))
                OnGoBackEvent();
        }


        void CreateNotRootTip()
        {
            // Cleared first so that repeat visits do not append a second set of tips.
            NotRootTips.Clear();
            DRNotRootTip dRNotRootTip = new DRNotRootTip();
            string explanString = GetResourceValue("DeepRecovery_Unroot_Tip1");
            ICommand learnCommand = new DelegateCommand(OnLearnMoreCommand);
            // The first tip is a text block with a clickable segment bound to learnCommand. The
            // other three are plain text blocks built from resource strings.
            dRNotRootTip.Tip = UITool.CreateClickTextBlock(explanString, GetBrushValue("Brush_Foreground_Explian"), "XXXX", GetResourceValue("DeepRecovery_Unroot_Tip1_Root"), learnCommand, "StyleFontButton");
            NotRootTips.Add(dRNotRootTip);

            dRNotRootTip = new DRNotRootTip();
            dRNotRootTip.Tip = UITool.CreateTextBlock(GetResourceValue("DeepRecovery_Unroot_Tip2"), GetBrushValue("Brush_Foreground_Explian"), true);
            NotRootTips.Add(dRNotRootTip);
            dRNotRootTip = new DRNotRootTip();
            dRNotRootTip.Tip = UITool.CreateTextBlock(GetResourceValue("DeepRecovery_Unroot_Tip3"), GetBrushValue("Brush_Foreground_Explian"), true);
            NotRootTips.Add(dRNotRootTip);
            dRNotRootTip = new DRNotRootTip();
            dRNotRootTip.Tip = UITool.CreateTextBlock(GetResourceValue("DeepRecovery_Unroot_Tip4"), GetBrushValue("Brush_Foreground_Explian"), true);
            NotRootTips.Add(dRNotRootTip);
        }

        void OnLearnMoreCommand()
        {
            WebTool.OpenWebPage(GetResourceValue("URL_WhatsIsRoot"));
        }
        void OnCommandQuickScan()
        {
            // Marks the recovery as started from this page before moving to the main guide.
            _parameter.DeviceRecoverParameter.TrackingFrom = "DR Unroot";
            ModuleParameter.SubmitAction(EventAction.DRUnrootQuickScanClick, TrackingLableType.ClickDataCategory, new object[] { "Click", _parameter.TrackingSelectedCategoryString });
            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_GuideMain);
        }

        void OnCommandDeepScan()
        {
            ModuleParameter.SubmitAction(EventAction.DRUnrootDeepScanClick, TrackingLableType.ClickDataCategory, new object[] { "Click", _parameter.TrackingSelectedCategoryString });
            // Deep scan leaves TrackingFrom unchanged. It only records the click and moves to the
            // root tip page.
            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AnalysisRootTip);
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            if (AndroidConnect.Instance.IsHasDevice)
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AndroidConnectedGuide);
            else
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AnalysisConnectTip);
        }

    }

    class DRNotRootTip
    {
        public TextBlock Tip { set; get; }
    }
}
