using Core.AndroidSupport.Communicate.Permission;
using Module.Base.Model.Parameter.Dialog.Permission;
using Prism.Commands;
using Prism.Services.Dialogs;
using Project.Enums.Control;
using Service.Android.Device;

namespace Module.Base.ViewModel.DialogWindow.Permission.Android
{
    /// <summary>
    /// Asks the user to make the phone-side app the default messaging app, which Android requires
    /// before messages can be written back (DialogWindowParameter.AndroidCheckPermisionParameter
    /// names the phone). OK asks the phone to switch and closes with its answer; Cancel closes
    /// with false.
    /// </summary>
    public class ChangeMesageAppViewModel : DialogWindowBase
    {
        private string tip;
        private AndroidPermissionParameter parameter;

        public ChangeMesageAppViewModel()
        {
            OkCommand = new DelegateCommand(OnOk);
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }

        public DelegateCommand OkCommand { get; }

        public DelegateCommand CancelCommand { get; }

        public string Tip
        {
            get => tip;
            set => SetProperty(ref tip, value);
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            parameter = GetParameter<AndroidPermissionParameter>(DialogWindowParameter.AndroidCheckPermisionParameter);
            Tip = "To restore messages, the app has to be the default messaging app for a while. Choose OK and confirm the change on the phone.";
        }

        private void OnOk()
        {
            string ip = AndroidDeviceTool.Instance.GetDeviceIpAddressBySerialNumber(parameter?.deviceNumber);
            CloseDialog(!string.IsNullOrEmpty(ip) && new HttpGrantedPermission(ip).ReplaceSystemApp());
        }
    }
}
