/*
 * Dialog view model for a refused superuser request: the OK command closes the dialog with the
 * result true, and the cancel command closes it with false.
 */
using Prism.Commands;
using Prism.Services.Dialogs;

namespace Module.Base.ViewModel.DialogWindow.Permission.Android
{
    public class SuperuserRefusedViewModel : DialogWindowBase
    {
        public DelegateCommand CommandOk { get; set; }
        public DelegateCommand CommandCancel { get; set; }
        public SuperuserRefusedViewModel()
        {
            this.CommandOk = new DelegateCommand(this.OnCommandOk);
            this.CommandCancel = new DelegateCommand(this.OnCommandCancel);
        }
        private void OnCommandCancel() => CloseDialog(false);
        private void OnCommandOk() => CloseDialog(true);
    }
}
