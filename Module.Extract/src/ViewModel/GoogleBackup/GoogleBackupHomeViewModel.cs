using Module.Base.ViewModel.Module;
using Module.Extract.Enums;
using Module.Extract.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Events.FunctionButton;
using System.Collections.Generic;

namespace Module.Extract.ViewModel.GoogleBackup
{
    /// <summary>
    /// Entry page of the Google route: the user picks WhatsApp backups, the Google account's own
    /// data (photos, contacts, calendar) or Android device backups, and signs in for them.
    /// </summary>
    public class GoogleBackupHomeViewModel : ModuleBase
    {
        private bool _isSocialChecked;
        public bool IsSocialChecked { get => _isSocialChecked; set => SetProperty(ref _isSocialChecked, value); }

        private bool _isGoogleChecked = true;
        public bool IsGoogleChecked { get => _isGoogleChecked; set => SetProperty(ref _isGoogleChecked, value); }

        private bool _isAndroidChecked;
        public bool IsAndroidChecked { get => _isAndroidChecked; set => SetProperty(ref _isAndroidChecked, value); }

        public DelegateCommand CommandNext { get; }

        public GoogleBackupHomeViewModel()
        {
            CommandNext = new DelegateCommand(OnNext);
        }

        /// <summary>
        /// The Google account's data is signed in through the browser page; WhatsApp and Android
        /// backups through the account and password page.
        /// </summary>
        private void OnNext()
        {
            var google = ((ExtractModuleParameter)ModuleParameter).googleParameter;
            var types = new List<DataType>();
            if (IsSocialChecked)
                types.Add(DataType.WhatsApp);
            else if (IsGoogleChecked)
                types.AddRange(new[] { DataType.Photo, DataType.Contact, DataType.Calendar });
            else if (IsAndroidChecked)
                types.AddRange(new[] { DataType.Message, DataType.CallLog, DataType.WiFi });
            if (types.Count == 0)
            {
                OpenConfirmationWindow(GetResourceValue("PromptWindow_Tip_NoSelectedItem"), ConfirmWindowButtonType.Confirm);
                return;
            }
            google.SelectTypeList = types;
            google.isBack = false;
            ((ExtractModuleParameter)ModuleParameter).SelectedTypeString = string.Join(",", types);
            RequestNavigate(RegionName.Extract_SwitchFunction, IsGoogleChecked && !IsSocialChecked ? NavigationName.GoogleCloudView : NavigationName.GoogleAccountLoginView);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(true);
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
        }
    }
}
