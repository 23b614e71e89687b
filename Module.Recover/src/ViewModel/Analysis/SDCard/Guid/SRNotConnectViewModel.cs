/*
 * Runs the guide step shown when no SD card is available. It offers a help link and waits for a
 * card to be inserted. While the view is shown it listens to AvailableDiskChanged. On an insert it
 * navigates to the next target held in GuideParameter, then points GuideParameter at the connected
 * view, with back leading to function select.
 */
namespace Module.Recover.ViewModel.Analysis.SDCard.Guid
{
    using PartitionScan.Model;
    using Module.Base.ViewModel.CommonControl.Guide;
    using PartitionScan.Utilities;
    using Project.Enums.Control;
    using Prism.Commands;
    using Prism.Regions;

    using Utilities.TWeb;

    public class SRNotConnectViewModel : GuideViewModelBase
    {
        /// <summary>
        /// help命令
        /// </summary>
        public DelegateCommand CommandHelp
        {
            get;
        }

        /// <summary>
        /// constructor
        /// </summary>
        public SRNotConnectViewModel()
        {
            CommandHelp = new DelegateCommand(OnCommandHelp);
        }

        private void OnCommandHelp()
        {
            // The page address comes from the localized resource text.
            WebTool.OpenWebPage(GetResourceValue("UR_WhatsIsSDCard"));
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            PartitionTool.Instance.AvailableDiskChanged -= Instance_AvailableDiskChanged;
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Pairs with the unsubscription in OnNavigatedFrom.
            PartitionTool.Instance.AvailableDiskChanged += Instance_AvailableDiskChanged;

            base.OnNavigatedTo(navigationContext);
        }

        private void Instance_AvailableDiskChanged(RemovableDisk obj)
        {
            // Removals are ignored here; only an inserted card moves the flow on.
            if (obj.ChangeType == DiskStatusType.Insert)
            {
                // The current next target is saved before GuideParameter is overwritten, because
                // navigation uses the old target while the new values serve the view reached next.
                // Coming from SRMainViewModel with a driver present, the old target is
                // SDRecoverConnectedView.
                string regionName = GuideParameter.NextRegionName;
                NavigationName viewName = GuideParameter.NextViewName;
                GuideParameter.NextRegionName = RecoverConstant.Recover_SwitchFunction;
                GuideParameter.NextViewName = NavigationName.SDRecoverConnectedView;
                GuideParameter.PreRegionName = RecoverConstant.Recover_SwitchFunction;
                GuideParameter.PreViewName = NavigationName.FunctionSelectView;
                RequestNavigate(regionName, viewName);
            }
        }

        public override void OnGoBackEvent()
        {
            // Navigates using the stored next region with the stored previous view.
            RequestNavigate(GuideParameter.NextRegionName, GuideParameter.PreViewName);
            base.OnGoBackEvent();
        }
    }
}
