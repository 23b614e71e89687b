using Core.AndroidSupport.Communicate.Permission;
using Module.Base.Model.Parameter.Dialog.Permission;
using Prism.Commands;
using Prism.Services.Dialogs;
using Project.Enums.Control;
using Service.Android.Device;
using Utilities.ThreadInvoke;

namespace Module.Base.ViewModel.DialogWindow.Permission.Android
{
    /// <summary>
    /// Checks, through the phone-side app, that the app holds the permissions to read the phone's
    /// data (DialogWindowParameter.AndroidCheckPermisionParameter). With all of them it closes with
    /// true; otherwise the user grants them on the phone and checks again, or cancels (false).
    /// Before restoring messages (check type 1) the app must also become the default messaging
    /// app, which the ChangeMesageApp dialog asks for.
    /// </summary>
    public class CheckPermissionViewModel : DialogWindowBase
    {
        private string tip;
        private bool isChecking;
        private AndroidPermissionParameter parameter;

        public CheckPermissionViewModel()
        {
            RetryCommand = new DelegateCommand(Check);
            SettingsCommand = new DelegateCommand(() => AndroidDeviceTool.Instance.EnterAndroidApplicationInfo(parameter?.deviceNumber));
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }

        public DelegateCommand RetryCommand { get; }

        public DelegateCommand SettingsCommand { get; }

        public DelegateCommand CancelCommand { get; }

        public string Tip
        {
            get => tip;
            set => SetProperty(ref tip, value);
        }

        public bool IsChecking
        {
            get => isChecking;
            set => SetProperty(ref isChecking, value);
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            parameter = GetParameter<AndroidPermissionParameter>(DialogWindowParameter.AndroidCheckPermisionParameter);
            Check();
        }

        private void Check()
        {
            string ip = AndroidDeviceTool.Instance.GetDeviceIpAddressBySerialNumber(parameter?.deviceNumber);
            if (string.IsNullOrEmpty(ip))
            {
                // The phone is gone: there is nothing to check.
                CloseDialog(false);
                return;
            }
            IsChecking = true;
            FunctionInvoke.InvokeByThread(() =>
            {
                var permission = new HttpGrantedPermission(ip);
                bool granted = permission.CheckDevicePermisson() == 0;
                IsChecking = false;
                if (!granted)
                {
                    Tip = "Allow every permission that the app asks for on the phone, then check again.";
                    return;
                }
                if (parameter.checkPermissionType == 1 && permission.IsSystemAppIsDefault)
                {
                    AddDialogWindowParameter(DialogWindowParameter.AndroidCheckPermisionParameter, parameter);
                    CloseDialog(OpenDialogWindow(DialogWindowName.DialogWindow_ChangeMesageApp));
                    return;
                }
                CloseDialog(true);
            }, "CheckPermission");
        }
    }
}
