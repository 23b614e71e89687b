/*
 * Dialog view model whose only command closes the superuser request dialog with the result true.
 */
using Prism.Commands;
using Prism.Services.Dialogs;

namespace Module.Base.ViewModel.DialogWindow.Permission.Android
{
    public class RequestSuperuserViewModel : DialogWindowBase
    {
        public DelegateCommand CommandOk { get; set; }
        public RequestSuperuserViewModel()
        {
            this.CommandOk = new DelegateCommand(this.OnCommandOk);
        }
        private void OnCommandOk() => CloseDialog(true);
    }
}
