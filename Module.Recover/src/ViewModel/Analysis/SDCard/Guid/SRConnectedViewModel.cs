/*
 * Runs the guide step shown while SD cards are connected. It lists the available removable disks,
 * keeps one of them selected, and on Next builds a partition scanner for the selected disk. The
 * disk and scanner go into the shared recover parameter before the view moves on. Navigating in
 * subscribes to PartitionTool's AvailableDiskChanged and navigating out unsubscribes, so disk
 * events reach this view only while it is shown. Each event updates the list on the main thread
 * and falls back to the not-connected flow when no card is left. Init then rebuilds the list from
 * the connected disks and picks the title, tip and check visibility for one card or several.
 */
namespace Module.Recover.ViewModel.Analysis.SDCard.Guid
{
    using PartitionScan.Model;
    using Module.Base.Model.Parameter;
    using Module.Base.ViewModel.CommonControl.Guide;
    using Module.Recover.Model.SDCard;
    using Module.Recover.Model;
    using PartitionScan.Partition;
    using PartitionScan.Utilities;
    using Project.Enums.Control;
    using Prism.Commands;
    using Prism.Regions;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using Utilities.Extensions;
    using Utilities.ThreadInvoke;
    using Core.Tracing.Enum;

    public class SRConnectedViewModel : GuideViewModelBase
    {
        /// <summary>
        /// Read from the module's RecoverModuleParameter in OnNavigatedTo. Both tracking calls read
        /// isScanDeletedData from it, and OnCommandNext writes the chosen disk and scanner into it.
        /// </summary>
        SDCardRecoverParameter parameter;

        private string _title;
        /// <summary>
		/// 显示在提示窗中的标题
		/// </summary>
		public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
		/// 显示在提示窗中的提示内容
		/// </summary>
		private string _tip;
        public string Tip
        {
            get { return _tip; }
            set { SetProperty(ref _tip, value); }
        }

        /// <summary>
		/// 只有一个设备时，不显示check按钮
		/// </summary>
		private bool _showCheck;
        /// <summary>
        /// Set by Init to true only when more than one card is listed.
        /// </summary>
        public bool ShowCheck
        {
            get { return _showCheck; }
            set { SetProperty(ref _showCheck, value); }
        }

        /// <summary>
        /// 下一步命令
        /// </summary>
        public DelegateCommand CommandNext
        {
            get; private set;
        }

        /// <summary>
        /// 已连接的SD卡设备
        /// </summary>
        public ObservableCollection<SDCardItem> DataItems
        {
            get;
            private set;

        }

        /// <summary>
        /// constructor
        /// </summary>
        public SRConnectedViewModel()
        {
            DataItems = new ObservableCollection<SDCardItem>();
            CommandNext = new DelegateCommand(OnCommandNext);
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the subscription in OnNavigatedTo, so the handler stops reacting to disk
            // events once the view is left.
            PartitionTool.Instance.AvailableDiskChanged -= Instance_AvailableDiskChanged;
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            DataItems.Clear();
            PartitionTool.Instance.AvailableDiskChanged += Instance_AvailableDiskChanged;

            base.OnNavigatedTo(navigationContext);

            // SRMainViewModel stores a fresh SDCardRecoverParameter on the module parameter before
            // entering this flow, and this line picks it up.
            parameter = (ModuleParameter as RecoverModuleParameter).SDCardParameter;

            Init();

            ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            // The tracking label follows the mode chosen on the main page: isScanDeletedData true
            // reports "Standard Recovery", false reports "Advanced Recovery".
            ModuleParameter.SubmitAction(EventAction.ModuleContinue, TrackingLableType.LogClickClear, new object[] { parameter.isScanDeletedData ? "Standard Recovery" : "Advanced Recovery" });
        }

        private void Instance_AvailableDiskChanged(RemovableDisk obj)
        {
            // The list is bound to the view, so it is changed only inside a main-thread
            // invocation.
            FunctionInvoke.InvokeByMainThread(() =>
            {
                // An insert adds a card; any other change type is handled as a removal matched by
                // disk name.
                if (obj.ChangeType == DiskStatusType.Insert)
                {
                    var item = new SDCardItem(obj);
                    DataItems.Add(item);
                }
                else
                {
                    for (int i = 0; i < DataItems.Count; i++)
                    {
                        if (DataItems[i]._removableDisk.DiskName == obj.DiskName)
                        {
                            DataItems.RemoveAt(i);
                        }
                    }
                    // With no card left, GuideParameter is rewritten so that the connect-mode view
                    // leads on to the not-connected view and back returns to function select.
                    if (DataItems.Count == 0)
                    {
                        Trace.TraceInformation("disk changed, available count is zero, go back to disconnect view");
                        GuideParameter.NextRegionName = RecoverConstant.Recover_SwitchFunction;
                        GuideParameter.NextViewName = NavigationName.SDRecoverNotConnectedView;
                        GuideParameter.PreRegionName = RecoverConstant.Recover_SwitchFunction;
                        GuideParameter.PreViewName = NavigationName.FunctionSelectView;
                        RequestNavigate(RecoverConstant.Recover_SwitchFunction, NavigationName.SDRecoverConnectModeView);
                    }
                    else
                    {
                        Trace.TraceInformation(string.Format("disk changed, available count: {0}", DataItems.Count));
                        // If the removed card was the selected one, the first remaining card
                        // becomes selected.
                        if (DataItems.FirstOrDefault(p => p.IsSelected) == null)
                        {
                            DataItems.First().IsSelected = true;
                        }
                    }
                }
                // Runs after every event and rebuilds the list from PartitionTool.ConnectedDisk,
                // replacing the items added or removed above.
                Init();
            });
        }

        public override void OnGoBackEvent()
        {
            // Back goes to the previous view stored in GuideParameter, which is FunctionSelectView
            // in every GuideParameter built in this flow.
            RequestNavigate(GuideParameter.PreRegionName, GuideParameter.PreViewName);
            base.OnGoBackEvent();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Only disks with IsAvailable set are listed, and the first is selected. With three
            // cards, ShowCheck is true and the multi-card title is used, with a tip formatted with
            // 3. With one card, the single-card title and tip are used. With none, nothing is
            // selected and the single-card texts are shown.
            DataItems.Clear();
            PartitionTool.Instance.ConnectedDisk.ForEach(p =>
            {
                if (p.IsAvailable)
                    DataItems.Add(new SDCardItem(p));
            });
            if (DataItems.Count > 0) DataItems.First().IsSelected = true;

            ShowCheck = DataItems.Count > 1;

            if (DataItems.Count > 1)
            {
                Title = GetResourceValue("SDCardRecvoer_Connected_Title");
                Tip = GetResourceValue("SDCardRecvoer_Connected_Tip").Format(DataItems.Count);
            }
            else
            {
                Title = GetResourceValue("SDCardRecvoer_Connected_One_Title");
                Tip = GetResourceValue("SDCardRecvoer_Connected_One_Tip");
            }
        }

        /// <summary>
        /// next按钮
        /// </summary>
        private void OnCommandNext()
        {
            ModuleParameter.SubmitAction(EventAction.ModuleNext, TrackingLableType.LogClick, new object[] { "Click", parameter.isScanDeletedData? "Standard Recovery" : "Advanced Recovery" });
            // With no selected card, Next only writes a trace line and stays on the view.
            SDCardItem item = DataItems.FirstOrDefault(p => p.IsSelected);

            if (item != null)
            {
                //sd卡类型
                PartitionBase partitionBase = PartitionTool.Instance.CreatePartitionClass(item._removableDisk.DiskLetter);

                // A null scanner for the selected drive letter opens the detection-failure dialog
                // and leaves the parameter and the view unchanged.
                if (partitionBase == null)
                {
                    OpenDialogWindow(DialogWindowName.SDCardDetectedFailWindow);
                    return;
                }
                // The disk, its scanner and isNeedScaning are handed to the next view through the
                // shared parameter before navigating to GuideParameter's next target.
                parameter.partition = item._removableDisk;
                parameter.partitionScan = partitionBase;
                parameter.isNeedScaning = true;

                //导航到sd卡内容显示界面
                RequestNavigate(GuideParameter.NextRegionName, GuideParameter.NextViewName);
            }
            else
            {
                Trace.TraceInformation("select disk is null");
            }
        }
    }
}
