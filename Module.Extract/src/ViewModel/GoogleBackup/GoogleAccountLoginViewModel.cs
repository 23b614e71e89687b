using Core.Google.AndroidBackup;
using Module.Base.ViewModel.Module;
using Module.Extract.Enums;
using Module.Extract.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Service.Google;
using Service.Google.Enums;
using Service.Google.Model;
using System.Collections.Generic;
using Utilities.ThreadInvoke;

namespace Module.Extract.ViewModel.GoogleBackup
{
    /// <summary>
    /// Account and password sign-in for the WhatsApp backups in Google Drive and for the Android
    /// device backups; a sign-in that needs the browser goes to the authorization page.
    /// </summary>
    public class GoogleAccountLoginViewModel : ModuleBase
    {
        private readonly IGoogle _google;
        private ExtractModuleParameter extract;

        private string _account;
        public string Account { get => _account; set => SetProperty(ref _account, value); }

        private string _password;
        public string Password { get => _password; set => SetProperty(ref _password, value); }

        private string _errorTip;
        public string ErrorTip { get => _errorTip; set => SetProperty(ref _errorTip, value); }

        public DelegateCommand LoginCommand { get; }

        /// <summary>Lists the WhatsApp backups already on this computer without signing in.</summary>
        public DelegateCommand LocalBackupCommand { get; }

        public GoogleAccountLoginViewModel(IGoogle google)
        {
            _google = google;
            LoginCommand = new DelegateCommand(OnLogin);
            LocalBackupCommand = new DelegateCommand(() =>
            {
                extract.googleParameter.IsLogin = false;
                extract.googleParameter.extractType = ExtractDataType.Whatsapp;
                RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.WhatsAppDataListView);
            });
        }

        private bool IsWhatsApp => extract.googleParameter.SelectTypeList.Contains(DataType.WhatsApp);

        private void OnLogin()
        {
            if (string.IsNullOrWhiteSpace(Account) || string.IsNullOrEmpty(Password))
            {
                OpenConfirmationWindow(GetResourceValue("Extract_Google_Login_Input"), ConfirmWindowButtonType.Confirm);
                return;
            }
            ErrorTip = null;
            _google.WhatsappBackupErrorEvent -= OnWhatsAppError;
            _google.WhatsappBackupResultEvent -= OnWhatsAppBackups;
            _google.LoginGoogleAndroidEvent -= OnAndroidLogin;
            _google.LoginGoogleTwoAuthEvent -= OnTwoAuth;
            string account = Account.Trim(), password = Password;
            if (IsWhatsApp)
            {
                _google.WhatsappBackupErrorEvent += OnWhatsAppError;
                _google.WhatsappBackupResultEvent += OnWhatsAppBackups;
                FunctionInvoke.InvokeByThread(() => _google.WhatsAppBackupLogin(account, password), "Google_WhatsApp_Login");
            }
            else
            {
                _google.LoginGoogleAndroidEvent += OnAndroidLogin;
                _google.LoginGoogleTwoAuthEvent += OnTwoAuth;
                FunctionInvoke.InvokeByThread(() => _google.LoginAdnroidGoogle(account, password), "Google_Android_Login");
            }
        }

        private void OnWhatsAppBackups(List<InfoModel> backups)
        {
            _google.WhatsappBackupResultEvent -= OnWhatsAppBackups;
            _google.WhatsappBackupErrorEvent -= OnWhatsAppError;
            FunctionInvoke.InvokeByMainThread(() =>
            {
                extract.googleParameter.Account = Account.Trim();
                extract.googleParameter.Password = Password;
                extract.googleParameter.IsLogin = true;
                extract.googleParameter.WhatAppData = backups;
                extract.googleParameter.extractType = ExtractDataType.Whatsapp;
                RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.WhatsAppDataListView);
            });
        }

        private void OnWhatsAppError(WhatsAppResultCodeEnum code, string message)
        {
            _google.WhatsappBackupResultEvent -= OnWhatsAppBackups;
            _google.WhatsappBackupErrorEvent -= OnWhatsAppError;
            FunctionInvoke.InvokeByMainThread(() =>
            {
                if (code == WhatsAppResultCodeEnum.WebAuth)
                {
                    AddNavigateParameter(NavigationParameter.MyParameter, message);
                    RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAuthView);
                    return;
                }
                ErrorTip = GetResourceValue(code == WhatsAppResultCodeEnum.EmailOrPasswordError ? "Extract_Google_Login_Error" : "Extract_Google_Login_Failed");
            });
        }

        private void OnAndroidLogin(bool success, GoogleMobileService service)
        {
            _google.LoginGoogleAndroidEvent -= OnAndroidLogin;
            _google.LoginGoogleTwoAuthEvent -= OnTwoAuth;
            FunctionInvoke.InvokeByMainThread(() =>
            {
                if (!success)
                {
                    ErrorTip = GetResourceValue("Extract_Google_Login_Error");
                    return;
                }
                extract.googleParameter.Account = Account.Trim();
                extract.googleParameter.GoogleBankupUserinfo = service;
                extract.googleParameter.extractType = ExtractDataType.GoogleBackup;
                RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.AndroidBackupDeviceListView);
            });
        }

        private void OnTwoAuth(string url)
        {
            FunctionInvoke.InvokeByMainThread(() =>
            {
                AddNavigateParameter(NavigationParameter.MyParameter, url);
                RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAuthView);
            });
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            extract = (ExtractModuleParameter)ModuleParameter;
            extract.NavigationBarVM.IsShowBackButton = true;
            extract.NavigationBarVM.IsBackButtonEnabled = true;
            ErrorTip = null;
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountBackupHomeView);
        }
    }
}
