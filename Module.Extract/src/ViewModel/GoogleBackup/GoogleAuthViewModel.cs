using Module.Base.ViewModel.Module;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using System.Diagnostics;

namespace Module.Extract.ViewModel.GoogleBackup
{
    /// <summary>
    /// Shown when Google asks for a sign-in in the browser (two-step verification): the user opens
    /// the address, confirms there, and signs in again.
    /// </summary>
    public class GoogleAuthViewModel : ModuleBase
    {
        private string _url;
        public string Url { get => _url; set => SetProperty(ref _url, value); }

        public DelegateCommand OpenCommand { get; }
        public DelegateCommand RetryCommand { get; }

        public GoogleAuthViewModel()
        {
            OpenCommand = new DelegateCommand(() =>
            {
                if (!string.IsNullOrEmpty(Url))
                    Process.Start(Url);
            });
            RetryCommand = new DelegateCommand(() => RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountLoginView));
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            Url = GetNavigateParameterValue<string>(NavigationParameter.MyParameter);
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountLoginView);
        }
    }
}
