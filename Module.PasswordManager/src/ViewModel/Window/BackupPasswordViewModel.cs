using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using Service.iOSSupport.Model;
using DialogWindowParameter = Project.Enums.Control.DialogWindowParameter;

namespace Module.PasswordManager.ViewModel.Window
{
    /// <summary>
    /// Sets a backup password on a device whose backup is not encrypted (SetPassword). A failed change closes with false
    /// and Password true, which asks the opener to check again; Cancel closes with Password false.
    /// </summary>
    public class SetPasswordViewModel : DialogWindowBase
    {
        private string _password, _confirmPassword, _errorTip;

        public string Password { get => _password; set => SetProperty(ref _password, value); }
        public string ConfirmPassword { get => _confirmPassword; set => SetProperty(ref _confirmPassword, value); }
        public string ErrorTip { get => _errorTip; set => SetProperty(ref _errorTip, value); }
        public DelegateCommand OkCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public SetPasswordViewModel()
        {
            OkCommand = new DelegateCommand(OnOk);
            CancelCommand = new DelegateCommand(() => Close(false, false));
        }

        private void OnOk()
        {
            if (string.IsNullOrEmpty(Password) || Password != ConfirmPassword)
            {
                ErrorTip = GetResourceStringValue("PasswordManage_Password_Mismatch");
                return;
            }
            var device = GetParameter<DeviceData>(DialogWindowParameter.Device);
            bool changed = device.IPhone.ChangeBackupPassword(device.IPhone.DeviceId, "", Password) == 0;
            Close(changed, !changed);
        }

        private void Close(bool result, bool retry)
        {
            var parameters = new DialogParameters();
            parameters.Add(DialogWindowParameter.Password.ToString(), retry);
            CloseDialog(result, parameters);
        }
    }

    /// <summary>
    /// Asks the password of an encrypted backup (InputPassword); it is accepted only when the device takes it as the
    /// current one, and handed back under Password.
    /// </summary>
    public class InputPasswordViewModel : DialogWindowBase
    {
        private string _password, _errorTip;

        public string Password { get => _password; set => SetProperty(ref _password, value); }
        public string ErrorTip { get => _errorTip; set => SetProperty(ref _errorTip, value); }
        public DelegateCommand OkCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public InputPasswordViewModel()
        {
            OkCommand = new DelegateCommand(OnOk);
            CancelCommand = new DelegateCommand(() => Close(false, ""));
        }

        private void OnOk()
        {
            var device = GetParameter<DeviceData>(DialogWindowParameter.Device);
            if (string.IsNullOrEmpty(Password) || device.IPhone.ChangeBackupPassword(device.IPhone.DeviceId, Password, Password) != 0)
            {
                ErrorTip = GetResourceStringValue("PasswordManage_Password_Wrong");
                return;
            }
            Close(true, Password);
        }

        private void Close(bool result, string password)
        {
            var parameters = new DialogParameters();
            parameters.Add(DialogWindowParameter.Password.ToString(), password);
            CloseDialog(result, parameters);
        }
    }
}
