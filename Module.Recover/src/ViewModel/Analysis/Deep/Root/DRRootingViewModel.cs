using Project.Enums.Control;
using Prism.Commands;
using Prism.Regions;
using Service.Android.Device;
using Utilities.TWeb;

namespace Module.Recover.ViewModel.Analysis.Deep.Root
{
    /// <summary>
    /// Rooting page of the deep recovery: the user roots the phone with a root tool, then the root
    /// check runs again; a rooted phone goes on to the scan, any other result to the failed page.
    /// </summary>
    class DRRootingViewModel : DRRootProcessViewModelBase
    {
        bool isChecking;
        public bool IsChecking
        {
            get { return isChecking; }
            set { SetProperty(ref isChecking, value); }
        }

        public DelegateCommand CommandCheckRoot { get; }
        public DelegateCommand CommandOtherTool { get; }

        public DRRootingViewModel()
        {
            CommandCheckRoot = new DelegateCommand(OnCommandCheckRoot);
            CommandOtherTool = new DelegateCommand(() => WebTool.OpenWebPage(GetResourceValue("URL_RootSoft_Recommond")));
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            this.ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            this.ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
        }

        void OnCommandCheckRoot()
        {
            IsChecking = true;
            string guide = ModulePageGuide;
            var parameter = _recoverModuleParameter.DeviceRecoverParameter;
            global::Utilities.ThreadInvoke.FunctionInvoke.InvokeByThread(() =>
            {
                bool isRoot = AndroidDeviceTool.Instance.CheckIsRoot(parameter.DeviceNumber);
                IsChecking = false;
                if (!guide.Equals(ModulePageGuide)) return;
                parameter.IsRooted = isRoot;
                parameter.IsRootedFailed = !isRoot;
                if (isRoot)
                {
                    parameter.TrackingFrom = "Rooting";
                    RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_GuideMain);
                }
                else
                    RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_DeepRecover_RootFailedView);
            }, "Rooting", (string error) =>
            {
                IsChecking = false;
                if (guide.Equals(ModulePageGuide))
                    RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_DeepRecover_RootFailedView);
            });
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AnalysisNotRootTip);
        }
    }
}
