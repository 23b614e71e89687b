/*
 * Backs the page shown after a Google account is signed in: it holds two bound text properties and
 * two commands that switch the Extract_SwitchFunction region. Signing out and the back event both
 * return to the GoogleCloud page, and checking files opens the GoogleDriver page. On arrival it
 * reads the shared ExtractModuleParameter and turns on the navigation bar's back button, which is
 * how the user reaches OnGoBackEvent.
 */
using Module.Base.ViewModel.CommonControl.Guide;
using Module.Extract.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using System.Windows;

namespace Module.Extract.ViewModel.GoogleBackup
{
    public class GoogleUserinfoViewModel : GuideViewModelBase
    {
        /// <summary>
        /// Assigned in OnNavigatedTo, so it stays null until the page has been navigated to.
        /// </summary>
        private ExtractModuleParameter extract;
        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string storyge;

        public string MyProperty
        {
            get { return storyge; }
            set { SetProperty(ref storyge, value); }
        }

        public DelegateCommand SignOutCommand { get; set; }
        public DelegateCommand CheckFileCommand { get; set; }

        public GoogleUserinfoViewModel()
        {
            SignOutCommand = new DelegateCommand(OnSignOut);
            CheckFileCommand = new DelegateCommand(OnCheckFile);
        }

        private void OnSignOut()
        {
            RequestNavigate("Extract_SwitchFunction", NavigationName.GoogleCloud);
        }

        private void OnCheckFile()
        {
            RequestNavigate("Extract_SwitchFunction", NavigationName.GoogleDriver);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            extract = (ExtractModuleParameter)ModuleParameter;
            extract.NavigationBarVM.IsBackButtonEnabled = true;
            extract.NavigationBarVM.IsShowBackButton = true;
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate("Extract_SwitchFunction", NavigationName.GoogleCloud);
        }
    }
}
